/*
 * Game-side networking singleton. Every PostRequest overload ends in AndroidPostRequest. That
 * method registers the caller's callbacks with NativeAsyncApi, packs the route, handler key and
 * body into a NativeRequestData JSON string, and passes the string to a static Android Java
 * method. Replies arrive later through those callbacks, and the PostRequestAsync wrappers turn
 * them into Tasks. Image loading, multipart upload and file download instead run UnityWebRequest
 * in coroutines on this MonoBehaviour and report through callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

/// <summary>
/// Unity C#请求类
/// </summary>
public class NetUtils : BaseSingleton<NetUtils>  
{
    const string TAG = "【NetUtils】";

    #region HTTP请求
    /// <summary>
    /// Adapts the callback PostRequest into a Task. A failure does not fault the task; it completes
    /// it with null and drops the error string, so awaiting callers must null-check the result.
    /// </summary>
    public Task<NetMessageS2C<TS2C>> PostRequestAsync<TC2S, TS2C>(string uri, TC2S data)
       where TC2S : NetMessageC2S
    {
        var tcs = new TaskCompletionSource<NetMessageS2C<TS2C>>();

        PostRequest<TC2S, TS2C>(uri, data,
           resp =>
           {
               tcs.TrySetResult(resp);
           },
           error =>
           {
               tcs.TrySetResult(null);
           }); 
        return tcs.Task;
    }

    /// <summary>
    /// Same adapter for requests without a body; params_data goes out as null.
    /// </summary>
    public Task<NetMessageS2C<TS2C>> PostRequestAsync<TS2C>(string uri)
    {
        var tcs = new TaskCompletionSource<NetMessageS2C<TS2C>>();

        PostRequest<TS2C>(uri,
           resp =>
           {
               tcs.TrySetResult(resp);
           },
           error =>
           {
               tcs.TrySetResult(null);
           });
        return tcs.Task;
    }
    #endregion

    #region HTTP请求和响应

    /// <summary>
    /// Each overload forwards to AndroidPostRequest with the callbacks it was given.
    /// </summary>
    public void PostRequest<TC2S, TS2C>(string uri, TC2S data, 
        Action<NetMessageS2C<TS2C>> cbSuccess, Action<string> cbFail = null, string server_url = "http://test.api.game.example/")
        where TC2S : NetMessageC2S
    {
        AndroidPostRequest(uri, data, cbSuccess, cbFail);
    }

    public void PostRequest<TS2C>(string uri, Action<NetMessageS2C<TS2C>> cbSuccess, Action<string> cbFail = null, string server_url = "http://test.api.game.example/")
    {
        AndroidPostRequest<NetMessageC2S, TS2C>(uri, null, cbSuccess, cbFail);
    }

    /// <summary>
    /// Send-only form: the response type is EmptyMsg and no success callback is registered, only
    /// cbFail.
    /// </summary>
    public void PostRequest<TC2S>(string uri, TC2S data, Action<string> cbFail = null, string server_url = "http://test.api.game.example/") where TC2S : NetMessageC2S
    {
        AndroidPostRequest<TC2S, EmptyMsg>(uri, data, null, cbFail);
    }

    /// <summary>
    /// No body and no success callback; only failures are reported.
    /// </summary>
    public void PostRequest(string uri, Action<string> cbFail = null, string server_url = "http://test.api.game.example/")
    {
        AndroidPostRequest<NetMessageC2S, EmptyMsg>(uri, null, null, cbFail);
    }

    private void AndroidPostRequest<TC2S, TS2C>(string uri, TC2S data, Action<NetMessageS2C<TS2C>> cbSuccess, Action<string> cbFail)
        where TC2S : NetMessageC2S
    {
        // For routes containing "task", Constant.PRODUCT_URL is removed from the uri, so only the
        // rest is sent as route_path.
        if (uri.Contains("task"))
        {
            uri = uri.Replace(Constant.PRODUCT_URL, "");
        }

        Debug.Log($"【NetUtils】AndroidPostRequest, uri: {uri}, data: {(data != null ? JsonConvert.SerializeObject(data) : "null")}");
        // Registers both callbacks with NativeAsyncApi, passing autoRemove: true. The returned key
        // travels in request.handler, which is the only link in the serialized message between
        // this request and its callbacks.
        string secretKey = NativeAsyncApi.Instance.AddMessageHandler(cbSuccess, cbFail, autoRemove: true);
        Debug.Log("key: " + secretKey);
        var request = new NativeRequestData<TC2S>();
        request.route_path = uri;
        request.handler = secretKey;
        request.params_data = data;
        Debug.Log("logic_api 1 : " + request.logic_api);
        // Task routes replace the default logic_api with TASK_LOGIC_API. The same "task" substring
        // test decides both this and the uri stripping above.
        if (uri.Contains("task"))
        {
            request.logic_api = NativeRequestData<object>.TASK_LOGIC_API;
        }
        Debug.Log("logic_api 2 : " + request.logic_api);
        var requestString = JsonConvert.SerializeObject(request);
        // The JSON string goes to the static Java method named by NativeDef.ANDROID_EXEC_ACTION,
        // and the using declaration disposes the AndroidJavaClass wrapper on return. Results come
        // back only through the registered callbacks.
        using var bridgeClass = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        bridgeClass.CallStatic(NativeDef.ANDROID_EXEC_ACTION, requestString);
    }
    #endregion
    #region 下载图片

    /// <summary>
    /// 加载网络图片(协程)
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public Task<Sprite> LoadImageByURLAsync(string url)
    {
        TaskCompletionSource<Sprite> tcs = new TaskCompletionSource<Sprite>();
        LoadImageByURL(url, (sprite) =>
        {
            tcs.TrySetResult(sprite);
        });

        return tcs.Task;
    }

    /// <summary>
    /// 加载网络图片(协程)
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public void LoadImageByURL(string url, Action<Sprite> onComplete)
    {
        StartCoroutine(LoadImage(url, onComplete));
    }

    private IEnumerator LoadImage(string url, Action<Sprite> onComplete)
    {
        // startTime only feeds the elapsed-time log. For example, if Time.time advances 0.1234 s,
        // Math.Ceiling(123.4) logs 124ms.
        float startTime = Time.time;
        using UnityWebRequest unityWeb = new UnityWebRequest(url, UnityWebRequest.kHttpVerbGET);
        // DownloadHandlerTexture decodes the response into the Texture2D that the success branch
        // reads.
        unityWeb.downloadHandler = new DownloadHandlerTexture();

        yield return unityWeb.SendWebRequest();

        // Success needs three things: the request finished, there is no error string, and the
        // status is 200. An error or a non-200 code invokes onComplete with null.
        if (unityWeb.isDone)
        {
            if (unityWeb.error == null)
            {
                if (unityWeb.responseCode == 200)
                {
                    Debug.Log($"{TAG}LoadImage success, URL: {url}, used time: {Math.Ceiling((Time.time - startTime) * 1000)}ms");

                    //加载纹理资源Sprite
                    Texture2D text2D = ((DownloadHandlerTexture)unityWeb.downloadHandler).texture;
                    // The sprite covers the whole texture, with its pivot at the center.
                    Sprite sprite = Sprite.Create(text2D, new Rect(0, 0, text2D.width, text2D.height), new Vector2(0.5f, 0.5f));

                    if (onComplete != null) onComplete.Invoke(sprite);
                }
                else
                {
                    Debug.Log($"{TAG}LoadImage fail，URL: {url}, responseCode: [{unityWeb.responseCode}]");
                    if (onComplete != null) onComplete.Invoke(null);
                }
            }
            else
            {
                Debug.Log($"【NetUtils】LoadImage fail，URL: {url}, error: {unityWeb.error}");
                if (onComplete != null) onComplete.Invoke(null);
            }
        }
    }
    #endregion

    #region 上传、下载文件
    public void UploadFile<T>(string url, string filePath, string fileName, Dictionary<string, string> @params = null,
        Action<NetMessageS2C<T>> cbSuccess = null, Action<string> cbFail = null)
    {
        StartCoroutine(DoUploadFile<T>(url, filePath, fileName, @params, cbSuccess, cbFail));
    }

    private IEnumerator DoUploadFile<TS2C>(string url, string filePath, string fileName, Dictionary<string, string> @params = null,
        Action<NetMessageS2C<TS2C>> cbSuccess = null, Action<string> cbFail = null)
    {
        List<IMultipartFormSection> formData = new List<IMultipartFormSection>();

        var name = "file";
        // The whole file is read into memory before sending. A missing file makes ReadAllBytes
        // throw, which ends the coroutine before either callback runs.
        var fileBytes = System.IO.File.ReadAllBytes(filePath);
        // The file goes in a form field named "file", and any @params entries follow as plain text
        // fields.
        formData.Add(new MultipartFormFileSection(name, fileBytes, fileName));

        if (@params != null)
        {
            foreach (var kv in @params)
                formData.Add(new MultipartFormDataSection(kv.Key, kv.Value));
        }

        using var unityWeb = UnityWebRequest.Post(url, formData);

        yield return unityWeb.SendWebRequest();

        var secretKey = NativeAsyncApi.Instance.AddMessageHandler(cbSuccess, cbFail, autoRemove: true);
        if (unityWeb.isDone)
        {
            if (unityWeb.error == null)
            {
                if (unityWeb.responseCode == 200)
                {
                    var result = unityWeb.downloadHandler.text;
                    Debug.Log("{TAG}UploadFile success, URL: " + url + ", response: " + result);

                    // The response body is deserialized as NetMessageS2C<TS2C> before it reaches
                    // cbSuccess.
                    cbSuccess?.Invoke(JsonConvert.DeserializeObject<NetMessageS2C<TS2C>>(result));
                }
                else
                {
                    Debug.Log($"{TAG}UploadFile fail, URL: {url}, responseCode: [{unityWeb.responseCode}]");
                    // A non-200 status reaches cbFail as the code in brackets, e.g. "[404]".
                    cbFail?.Invoke($"[{unityWeb.responseCode}]");
                }
            }
            else
            {
                Debug.Log($"【NetUtils】UploadFile fail, URL: {url}, error: {unityWeb.error}");
                cbFail?.Invoke(unityWeb.error);
            }
        }
    }

    public void DownloadFile(string url, string filePath, Dictionary<string, string> @params = null,
        Action cbSuccess = null, Action<string> cbFail = null)
    {
        StartCoroutine(DoDownloadFile(url, filePath, @params, cbSuccess, cbFail));
    }

    private IEnumerator DoDownloadFile(string url, string filePath, Dictionary<string, string> @params = null,
        Action cbSuccess = null, Action<string> cbFail = null)
    {
        float startTime = Time.time;
        // @params are appended as a query string; see MakeRequestURL.
        url = MakeRequestURL(url, @params);
        Debug.Log($"【NetUtils】DoDownloadFile: {url}");
        using var unityWeb = UnityWebRequest.Get(url);
        yield return unityWeb.SendWebRequest();

        if (unityWeb.isDone)
        {
            if (unityWeb.error == null)
            {
                if (unityWeb.responseCode == 200)
                {
                    Debug.Log($"{TAG}DownloadFile success, URL: {url}, used time: {Math.Ceiling((Time.time - startTime) * 1000)}ms");
                    // The raw body overwrites whatever is at filePath, and then cbSuccess runs.
                    System.IO.File.WriteAllBytes(filePath, unityWeb.downloadHandler.data);
                    cbSuccess?.Invoke();
                }
                else
                {
                    Debug.Log($"{TAG}DownloadFile fail, URL: {url}, responseCode: [{unityWeb.responseCode}]");
                    cbFail?.Invoke($"[{unityWeb.responseCode}]");
                }
            }
            else
            {
                Debug.Log($"【NetUtils】DownloadFile fail, URL: {url}, error: {unityWeb.error}");
                cbFail?.Invoke(unityWeb.error);
            }
        }
    }

    /// <summary>
    /// Trims trailing '&amp;' and '?', then joins with '?' or '&amp;' depending on whether a '?'
    /// remains. Only values are escaped; keys go in as given. Example: "/f?a=1&amp;" with {b:"2"}
    /// gives "/f?a=1&amp;b=2", and "/files" with {id:"7"} gives "/files?id=7". An empty dictionary
    /// still appends the separator, giving "/files?".
    /// </summary>
    private static string MakeRequestURL(string url, Dictionary<string, string> @params)
    {
        url = url.TrimEnd('&', '?');
        if (@params != null)
        {
            List<string> kvList = new List<string>();
            foreach (var kv in @params)
            {
                kvList.Add(kv.Key + "=" + UnityWebRequest.EscapeURL(kv.Value));
            }
            var kvs = string.Join("&", kvList);

            url = url + (url.IndexOf('?') == -1 ? "?" : "&") + kvs;
        }
        return url;
    }
    #endregion
}
