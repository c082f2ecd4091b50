using System;
using System.IO;
using System.Security.Cryptography;

namespace BelveDex
{
    public static class Utils
    {
        /// <summary>
        /// The lowercase hex MD5 of the file's bytes.
        /// </summary>
        public static string md5file(string path)
        {
            return Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path)));
        }
    }
}
