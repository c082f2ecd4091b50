// Stand-in for Unity's Texture2D: LoadImage decodes PNG or JPEG with StbImageSharp.
using System;
using StbImageSharp;

namespace UnityEngine;

public class Texture2D : Object
{
    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    public int width { get; private set; }

    public int height { get; private set; }

    /// <summary>
    /// The texture takes the image's size; false on data that can't be decoded.
    /// </summary>
    public bool LoadImage(byte[] data)
    {
        try
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
