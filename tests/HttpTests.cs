/*
 * Runs Http.inst against an HttpListener on a free loopback port. A background loop records each
 * request's method and body, then answers after delay milliseconds with status and reply, which a
 * test sets before calling Load. Tests cover text by GET and by POST, failure on no server or a
 * timeout, an error status that still delivers its body, and PNG images decoded to textures and
 * cached in the Imgs folder of the temporary cache path.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Against a server on 127.0.0.1 that each test starts; it keeps "METHOD body" of each request.
/// </summary>
public class HttpTests : EngineTest
{
    readonly HttpListener server = new HttpListener();
    readonly string address;
    readonly List<string> requests = new List<string>();
    byte[] reply = new byte[0];
    int status = 200;
    int delay;

    public HttpTests()
    {
        // Port 0 in FreePort lets the system pick an unused port, which is then free for the
        // listener.
        address = "http://127.0.0.1:" + FreePort() + "/";
        server.Prefixes.Add(address);
        server.Start();
        Task.Run(Serve);
        LoadScene(0);
    }

    public override void Dispose()
    {
        server.Close();
        base.Dispose();
    }

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    async Task Serve()
    {
        while (server.IsListening)
        {
            HttpListenerContext context = await server.GetContextAsync();
            // The body is read and recorded before the reply waits, so requests holds it even when
            // delay postpones the answer.
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            lock (requests)
                requests.Add(context.Request.HttpMethod + " " + body);
            // delay is read when the request arrives, status and reply when the answer is written;
            // the loop goes on accepting meanwhile.
            _ = Task.Delay(delay).ContinueWith(_ =>
            {
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(reply);
                context.Response.Close();
            });
        }
    }

    /// <summary>
    /// A black greyscale PNG of the given size.
    /// </summary>
    static byte[] Png(int width, int height)
    {
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        byte[] header = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(header, width);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
        // Bit depth 8; the zero bytes after it mean greyscale, default compression and filter, and
        // no interlacing.
        header[8] = 8;
        Chunk(png, "IHDR", header);
        MemoryStream pixels = new MemoryStream();
        using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            zlib.Write(new byte[(width + 1) * height]);
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        // The CRC covers type and data but not the length, as PNG requires.
        byte[] body = [.. Encoding.ASCII.GetBytes(type), .. data];
        byte[] number = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
        png.Write(number);
        png.Write(body);
        uint crc = 0xFFFFFFFF;
        foreach (byte b in body)
        {
            crc ^= b;
            // 0 - (crc & 1) is all ones when the low bit is set, so the reversed CRC-32 polynomial
            // is xored only then.
            for (int bit = 0; bit < 8; bit++)
                crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
        }
        BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
        png.Write(number);
    }

    Texture2D LoadImage(string cacheName)
    {
        Texture2D texture = null;
        // The fifth argument is a timeout in seconds, as the one-second case below shows;
        // LoadImage returns null if nothing loads within FramesUntil's limit.
        Http.inst.Load(address, (Texture2D loaded) => texture = loaded, () => { }, "", 30, cacheName);
        FramesUntil(() => texture != null);
        return texture;
    }

    [Fact]
    public void TextIsFetchedByGetAndPostedAsTheDataField()
    {
        reply = Encoding.UTF8.GetBytes("hello");
        List<string> got = new List<string>();

        Http.inst.Load(address, got.Add, () => { });
        FramesUntil(() => got.Count == 1);
        Http.inst.Load(address, got.Add, () => { }, "a b&c");
        FramesUntil(() => got.Count == 2);

        Assert.Equal(new[] { "hello", "hello" }, got);
        // A GET has no body; the post encodes space as + and & as %26.
        Assert.Equal(new[] { "GET ", "POST data=a+b%26c" }, requests);
    }

    [Fact]
    public void FailuresErrorStatusAndAnEmptyAddress()
    {
        int failed = 0;
        // A freshly freed port has no listener, so the connection fails and the failure callback
        // runs.
        Http.inst.Load("http://127.0.0.1:" + FreePort() + "/", (string text) => { }, () => failed++);
        FramesUntil(() => failed == 1);
        Assert.Equal(1, failed);

        status = 404;
        reply = Encoding.UTF8.GetBytes("missing");
        string got = null;
        Http.inst.Load(address, (string text) => got = text, () => failed++);
        FramesUntil(() => got != null);
        // A 404 still hands its body to the success callback.
        Assert.Equal("missing", got);

        delay = 3000;
        // The reply waits 3 s and the timeout is 1 s, so this request fails.
        Http.inst.Load(address, (string text) => got = "late", () => failed++, "", 1);
        FramesUntil(() => failed == 2);
        Assert.Equal(2, failed);

        Http.inst.Load("", (string text) => got = "called", () => failed++);
        Frames(2);
        // An empty address calls neither callback and only logs an error.
        Assert.Equal("missing", got);
        Assert.Equal(2, failed);
        Assert.Contains("Error: Address is void!", Log);
    }

    [Fact]
    public void ImageIsDecodedCachedUnderItsMd5AndReadBackFromTheCache()
    {
        reply = Png(3, 2);
        string name = Convert.ToHexStringLower(MD5.HashData(reply));

        Texture2D texture = LoadImage(name);
        Assert.Equal(3, texture.width);
        Assert.Equal(2, texture.height);
        Assert.True(Http.inst.HasCache(name));

        texture = LoadImage(name);
        Assert.Equal(3, texture.width);
        // The second load came from the cache: the server saw one request.
        Assert.Single(requests);
        Assert.Contains("Load Cache", Log);
    }

    [Fact]
    public void CacheWithAnotherMd5IsDownloadedAgainAndOverwritten()
    {
        reply = Png(4, 4);
        string name = Convert.ToHexStringLower(MD5.HashData(reply));
        // These three bytes do not hash to name, so the entry is fetched again and overwritten.
        Http.inst.SaveToCache(name, new byte[] { 1, 2, 3 });

        Assert.Equal(4, LoadImage(name).width);
        Assert.Single(requests);
        Assert.Equal(reply, File.ReadAllBytes(Path.Combine(Application.temporaryCachePath, "Imgs", name)));
    }
}
