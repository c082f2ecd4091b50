/*
 * Downloads text or images through coroutines. A request is a GET when there is no post data, and
 * otherwise a POST with a single "data" form field. Image loads can use a disk cache in the
 * temporary cache folder, keyed by cacheName. A cached file is used only when Utils.md5file of it
 * equals its name. Every load goes through LoadWebFile, which waits for Caching.ready, sends the
 * request and polls until it is done. It calls onFailed only on network errors. Awake must run
 * before any load, because it sets the cache path.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BelveDex;
using UnityEngine;
using UnityEngine.Networking;

public class Http : MonoBehaviour
{
    public static Http inst;
    private string imgCachePath;

    private void Awake()
    {
        inst = this;
        // The folder is created here, so SaveToCache can write without checking.
        imgCachePath = Application.temporaryCachePath + "/Imgs/";
        Debug.Log(imgCachePath);
        if (!Directory.Exists(imgCachePath))
            Directory.CreateDirectory(imgCachePath);
    }

    public void Load(string path, System.Action<string> onSuccess, System.Action onFailed, string postData = "", int timeout = 10)
    {
        if (string.IsNullOrEmpty(path))
        {
            // An empty path returns without calling either callback.
            Debug.LogError("Address is void!");
            return;
        }

        StartCoroutine(LoadWebFile(path, (handler) => { onSuccess(handler.text); }, onFailed, postData, timeout));
    }

    public void Load(string path, System.Action<Texture2D> onSuccess, System.Action onFailed, string postData = "", int timeout = 30, string cacheName = "")
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("Address is void!");
            return;
        }

        // Without a cacheName, or when the cached file fails the check, the image is downloaded
        // again.
        if (string.IsNullOrEmpty(cacheName) == false && HasCache(cacheName) && Utils.md5file(imgCachePath + cacheName) == cacheName)
        {
            LoadCache(cacheName, onSuccess, onFailed);
            return;
        }
        StartCoroutine(LoadWebFile(path, (handler) => {
            // onSuccess runs before saving, so an exception in it also skips writing the cache.
            onSuccess(ConvertToImg(handler.data));
            if (string.IsNullOrEmpty(cacheName) == false)
                SaveToCache(cacheName, handler.data);
        }, onFailed, postData, timeout));
    }

    public void LoadCache(string fileName, System.Action<Texture2D> onSuccess, System.Action onFailed)
    {
        Debug.Log("Load Cache " + imgCachePath + fileName);
        StartCoroutine(LoadWebFile("file://" + imgCachePath + fileName, (handler) => { onSuccess(ConvertToImg(handler.data)); }, onFailed));
    }

    public void SaveToCache(string fileName, byte[] bytes)
    {
        File.WriteAllBytes(imgCachePath + fileName, bytes);
        Debug.Log(fileName + " is saved into cache");
    }

    public bool HasCache(string fileName)
    {
        return File.Exists(imgCachePath + fileName);
    }

    private Texture2D ConvertToImg(byte[] data)
    {
        // LoadImage replaces the 64x64 starting size with the image's real size when the data
        // decodes.
        var img = new Texture2D(64, 64);
        img.LoadImage(data);
        Debug.Log(img.width + " " + img.height);
        return img;
    }

    private IEnumerator LoadWebFile(string path, System.Action<DownloadHandler> onSuccess, System.Action onFailed, string postData = "", int timeout = 10)
    {
        while (Caching.ready == false)
            yield return null;

        UnityWebRequest mRequest;

        if (string.IsNullOrEmpty(postData))
        {
            Debug.LogWarning("Get " + path);
            mRequest = UnityWebRequest.Get(path);
        }
        else
        {
            // Only the first 100 characters are logged, so a 250-character body shows just its
            // start.
            Debug.LogWarning("Post " + path + " " + (postData.Length > 100 ? postData.Remove(100) : postData));
            var body = new Dictionary<string, string>();
            body.Add("data", postData);
            mRequest = UnityWebRequest.Post(path, body);
        }

        // UnityWebRequest timeout is in seconds, and 0 means no limit.
        mRequest.timeout = timeout;

        mRequest.SendWebRequest();

        while (!mRequest.isDone)
            yield return null;

        // HTTP error statuses are not network errors, so their response body still goes to
        // onSuccess.
        if (mRequest.isNetworkError)
        {
            Debug.LogError(mRequest.error);
            onFailed();
        }
        else
        {
            Debug.LogWarning("Got " + mRequest.downloadHandler.text);
            onSuccess(mRequest.downloadHandler);
        }
        // The handler is released after the callbacks run, so callers must copy any data they need
        // during onSuccess.
        mRequest.Dispose();
    }
}
