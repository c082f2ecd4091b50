// Stand-in for Unity's UnityWebRequest: http(s) through HttpClient, file:// by reading the file.
// No connection, a timeout or a missing file is a network error; an HTTP error status is not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking;

public class UnityWebRequest : IDisposable
{
    static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

    readonly string url;
    readonly HttpContent form;
    Task sending;

    /// <summary>
    /// Seconds; 0 waits for as long as it takes.
    /// </summary>
    public int timeout;

    UnityWebRequest(string url, HttpContent form)
    {
        this.url = url;
        this.form = form;
    }

    public DownloadHandler downloadHandler { get; } = new DownloadHandler();

    /// <summary>
    /// Unity also gives isHttpError and responseCode; this stub has neither, so a 404 reply looks
    /// like success with its body.
    /// </summary>
    public bool isNetworkError { get; private set; }

    public string error { get; private set; }

    public bool isDone
    {
        get { return sending != null && sending.IsCompleted; }
    }

    public static UnityWebRequest Get(string uri)
    {
        return new UnityWebRequest(uri, null);
    }

    public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
    {
        return new UnityWebRequest(uri, new FormUrlEncodedContent(formFields));
    }

    /// <summary>
    /// Returns nothing, unlike Unity's SendWebRequest, which returns an operation to yield on;
    /// callers here poll isDone instead.
    /// </summary>
    public void SendWebRequest()
    {
        sending = Task.Run(Send);
    }

    async Task Send()
    {
        try
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
            {
                downloadHandler.data = await File.ReadAllBytesAsync(uri.LocalPath);
                return;
            }
            using CancellationTokenSource timer = new CancellationTokenSource();
            if (timeout > 0)
                timer.CancelAfter(TimeSpan.FromSeconds(timeout));
            using HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri) { Content = form };
            using HttpResponseMessage response = await client.SendAsync(request, timer.Token);
            downloadHandler.data = await response.Content.ReadAsByteArrayAsync(timer.Token);
        }
        catch (Exception e)
        {
            error = e.Message;
            isNetworkError = true;
        }
    }

    public void Dispose()
    {
        form?.Dispose();
    }
}
