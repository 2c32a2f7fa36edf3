/*
 * Singleton component that links game panels and native calls. It opens the how-to-play and audio
 * settings panels, forwards native messages and raises the login event, and opens the native task
 * list. It also downloads images into sprites and copies ad revenue values into request objects.
 * Besides the BaseSingleton instance, it keeps a second static reference that only Init sets.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using static DailySignInUI.SIGN_STATUS;

public class SentManager : BaseSingleton<SentManager>
{
    /// <summary>
    /// Gives the GameObject a fixed name. Messages sent to a GameObject by name, such as
    /// UnitySendMessage from native code, must match that name.
    /// </summary>
    private void Start()
    {
        gameObject.name = "SentManager";
    }

    public void RefreshUI()
    {
        GameMain.Instance.LoadTreeData();
    }


    /// <summary>
    /// Opens the how-to-play panel in normal mode, showing apple 21 from GameMain.
    /// </summary>
    public void OpenAboutUI()
    {
        GameCtrl.Instance.OpenHowToPlayUI(new HowToPlayUI.UIParams() { 
            UI_STATE = HowToPlayUI.UIState.Normal,
            apple = GameMain.Instance.GetApple(21),
        });
    }

    public void ClickAudioBtn()
    {
        GameCtrl.Instance.settingUI.GetComponent<SettingUI>().OnClickAudioSettingBtn();
    }
    public void CloseAudio()
    {
        GameCtrl.Instance.settingUI.GetComponent<SettingUI>().CloseAudioSettingBtn();
    }
    public void OpenAudio()
    {
        GameCtrl.Instance.settingUI.GetComponent<SettingUI>().OpenAudioSettingBtn();
    }

    public bool GetAudioState()
    {
        return GameMain.Instance.IsAudio;
    }


    /// <summary>
    /// Kept apart from the BaseSingleton instance. GetInstance returns null until Init has run on
    /// some instance.
    /// </summary>
    private static SentManager _instance;

    public static SentManager GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        _instance = this;
    }

    public void WxLoginSuccess()
    {
        EventBus.GetInstance().Emit(EventDef.WX_LOGIN_SUCCESS,null);
    }

    public void OnMessageReceive(string message)
    {
        BaseSingleton<NativeAsyncApi>.Instance.OnMessageReceives(message);
    }

    public void ShowRewardTaskAd()
    {
        Debug.Log("----------------------ShowRewardTaskAd");
        // Replaces the refresh handler, as the other task wall openers do, so repeated calls keep one.
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) =>
        {
            GameMain.Instance.RefreshAllUI(null);
        }); 
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // Calls the static Java method on the Android class. The using declaration disposes the
        // Java class reference when the method returns.
        jc.CallStatic("showCbdTaskList");
    }


    public void LoadImageByURL(string url, Action<Sprite> onComplete)
    {
        StartCoroutine(LoadImage(url, onComplete));
    }

    /// <summary>
    /// Downloads a URL into a texture and wraps it in a sprite that covers the whole texture with a
    /// centered pivot. onComplete runs only on a 200 response with no error. Every failure is only
    /// logged, so the caller then gets no callback.
    /// </summary>
    IEnumerator LoadImage(string url, Action<Sprite> onComplete)
    {
        float time = Time.time;
        using UnityWebRequest unityWeb = new UnityWebRequest(url, UnityWebRequest.kHttpVerbGET);

        DownloadHandlerTexture downloadHandlerTexture = new DownloadHandlerTexture();

        unityWeb.downloadHandler = downloadHandlerTexture;

        yield return unityWeb.SendWebRequest();


        if (unityWeb.isDone)
        {
            if (unityWeb.error == null)
            {
                if (unityWeb.responseCode == 200)
                {
                    Debug.Log("LoadImage success, URL: " + url + ", used time: " + Math.Ceiling((Time.time - time) * 1000) + "ms");
                    Texture2D texture2D = downloadHandlerTexture.texture;
                    Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
                    if (onComplete != null) onComplete(sprite);
                }
                else
                {
                    Debug.Log("LoadImage fail，URL: " + url + ", responseCode: [" + unityWeb.responseCode + "]");
                }
            }
            else
            {
                Debug.Log("LoadImage fail，URL: " + url + ", error: " + unityWeb.error);
            }
        }
    }

    /// <summary>
    /// Serializes the object to JSON, overwrites its ecpm, sub_ad_platform and ad_platform values
    /// with the ad callback's, and deserializes a new T. T must serialize with all three properties
    /// present, because Replace is called on each looked-up token.
    /// </summary>
    public static T AddEcpmsData<T>(T res, RewardAdCbData adData)
    {
        var json = JsonConvert.SerializeObject(res);
        JObject jo = JObject.Parse(json);
        jo["ecpm"].Replace(adData.ecpm);
        jo["sub_ad_platform"].Replace(adData.sub_ad_platform);
        jo["ad_platform"].Replace(adData.ad_platform);
        return JsonConvert.DeserializeObject<T>(jo.ToString());

    }
    /// <summary>
    /// Overwrites five fields of the given JSON in place from the getters below and returns that
    /// same object. Each key must already exist in it.
    /// </summary>
    static JObject GetDefaultEcpmsData(JObject data)
    {
        data["ecpm"].Replace(BaseSingleton<SentManager>.Instance.GetECPM());
        data["sub_ad_platform"].Replace(BaseSingleton<SentManager>.Instance.GetSubAdPlatform());
        data["plan"].Replace(BaseSingleton<SentManager>.Instance.GetPlan());
        data["ad_platform"].Replace(BaseSingleton<SentManager>.Instance.GetAdPlatform());
        data["group"].Replace(BaseSingleton<SentManager>.Instance.GetGroup());
        return data;
    }

    /// <summary>
    /// Random.Range with int arguments returns an integer from 10 to 99, which is then converted to
    /// float.
    /// </summary>
    public float GetECPM()
    {
        return UnityEngine.Random.Range(10, 100);
    }
    public string GetPlan()
    {
        return "common_test";
    }
    public string GetSubAdPlatform()
    {
        return "common_test";
    }
    public string GetAdPlatform()
    {
        return "ylb";
    }
    public string GetGroup()
    {
        return "common";
    }
}
