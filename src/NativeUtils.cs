/*
 * Wraps individual Android bridge actions for game code. Calls that need an asynchronous answer,
 * such as ads, account actions, button visibility and loginWx, go through
 * NativeAsyncApi.ExecAndroidAction with callbacks. The rest invoke a static method on the bridge
 * class directly through a short-lived AndroidJavaClass and return its value synchronously.
 * Methods that open a native task page first subscribe a full UI refresh to
 * H5_CALLBACK_REFRESHALLUI, so the game redraws once that event is raised.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 手机端访问的所有原生方法
/// </summary>
public class NativeUtils
{
    private const string TAG = "【NativeUtils】";

    /// <summary>
    /// Sends showReward with the ad data and parses the reply with JsonUtility into RewardAdCbData.
    /// When is_complete is true, the parsed result goes to cbComplete; otherwise a 3-second toast
    /// is shown and cbFail gets a message. Transport errors and nonzero codes reach cbFail directly
    /// through NativeAsyncApi.
    /// </summary>
    public static void ShowRewardAd(RewardAdData data, Action<RewardAdCbData> cbComplete = null, Action<string> cbFail = null)
    {
        NativeAsyncApi.Instance.ExecAndroidAction<RewardAdData, JObject>(
            "showReward", data, (JObject res) =>
          {
              // A null reply is reported as an unfinished view through cbFail, before any parsing.
              if (res == null)
              {
                  cbFail?.Invoke("视频广告未看完");
                  return;
              }
              // JsonUtility fills the fields of RewardAdCbData that match keys in the reply and
              // ignores any other keys.
              var result = JsonUtility.FromJson<RewardAdCbData>(res.ToString());
              if (result.is_complete)
              {
                Debug.Log("------------------------视频广告已看完 ");
                

                cbComplete?.Invoke(result);
              }
            else
              {
                  Debug.Log("视频广告未看完");
                  GameCtrl.Instance.OpenToastUI("视频未看完", "", 3f);
                  cbFail?.Invoke("视频未看完");
            }
          }, cbFail);
    }

    /// 展示全屏视频广告
    public static void ShowFullVideoAd(RewardAdData data, Action<JObject> cbComplete = null, Action<string> cbFail = null)
    {
        // Same flow as ShowRewardAd, but against showFullVideoAd: cbComplete receives the raw
        // JObject instead of the parsed result, and no toast appears when the video is not
        // completed.
        NativeAsyncApi.Instance.ExecAndroidAction<RewardAdData, JObject>("showFullVideoAd", data,
          (JObject res) =>
          {
              if (res == null)
              {
                  cbFail?.Invoke("全屏视频广告未看完");
                  return;
              }
            var result = JsonUtility.FromJson<RewardAdCbData>(res.ToString());
              if (result.is_complete)
              {
                
                Debug.Log("-------------------全屏视频广告已看完(不是激励视频) ");
                cbComplete?.Invoke(res);
              }
              else
              {
                  Debug.Log("全屏视频广告未看完");
                  cbFail?.Invoke("全屏视频广告未看完");
              }
            
          }, cbFail);
    }

    /// <summary>
    /// Builds RewardAdData with only pos set and forwards the reply untouched; no completion check
    /// is made.
    /// </summary>
    public static void ShowInsterAd(string pos = "", Action<JObject> cbComplete = null, Action<string> cbFail = null)
    {

        RewardAdData data = new RewardAdData();
        data.pos = pos;

        NativeAsyncApi.Instance.ExecAndroidAction<RewardAdData, JObject>("showInster", data,
         (JObject res) =>
        {
            cbComplete?.Invoke(res);

        }, cbFail);
    }


    // 左侧任务按钮-执行
    public static void ShowClickEcpmTask(UpTaskBtn upTaskBtn)
    {

        // Registered before the native call, so the refresh is in place when
        // H5_CALLBACK_REFRESHALLUI arrives; besides redrawing all UI, it asks the given UpTaskBtn
        // to recheck whether it should show.
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj)=> {
            GameMain.Instance.RefreshAllUI(null);

            upTaskBtn.CheckShowUpTaskBtn();
        });

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // No reply handler is registered, so the only feedback from this call is the refresh event
        // above.
        jc.CallStatic("showClickEcpmTask");
    }

    // 中间-对话框任务按钮-执行
    public static void ShowPopEcpmTask()
    {
        // Same refresh hook as ShowClickEcpmTask, but without the button check.
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showPopEcpmTask");
    }

    // 判断左侧任务按钮是否展示-执行
    public static void IsShowClickEcpmButton(Action<IsShowClickEcpmButtonCBData> handler)
    {
        // Uses the no-payload overload: the reply is deserialized into IsShowClickEcpmButtonCBData
        // and passed to handler only when code is 0; failures have no callback.
        NativeAsyncApi.Instance.ExecAndroidAction<IsShowClickEcpmButtonCBData>("isShowClickEcpmButton",handler);

    }


    public static void ShowShanhuAd()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showShanhuAd");
    }

    public static void HideShanhuAd()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("hideShanhuAd");
    }

    public static bool IsShanhuTaskValid()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // The bridge answers with an int, which Constant.IntToBool turns into the returned bool.
        int code = jc.CallStatic<int>("isShanhuTaskValid");
        return Constant.IntToBool(code);
    }

    public static void ShowShanhuTask()
    {
        // Each page-opening call from here on repeats this pattern: hook the refresh, then invoke
        // the named static method.
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showShanhuTask");
    }

    public static void ShowMgxq()
    {
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // The bridge method name differs from this wrapper's name; ShowCBD below likewise calls
        // showCbdTaskList.
        jc.CallStatic("showRewardTaskList");
    }

    public static void ShowCBD()
    {
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showCbdTaskList");
    }

    public static void ShowXianWan()
    {
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });
        
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showXianWan");
    }

    public static void ShowDoudou()
    {
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showDD");
    }


    public static void ShowTaskList()
    {
        Debug.Log("------------------------ShowTaskList ");
        EventBus.GetInstance().AddOnlyListener(EventDef.H5_CALLBACK_REFRESHALLUI, (object obj) => {
            GameMain.Instance.RefreshAllUI(null);
        });

        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showTaskList");
    }



    /// <summary>
    /// 展示吐司
    /// </summary>
    /// <param name="data"></param> //成功 失败 警告
    public void ShowToastMsg(string data)
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // Unlike the other members this is an instance method, so callers need a NativeUtils
        // object; data is passed through as a single string.
        jc.CallStatic("showToastMsg", data);
    }
    /// <summary>
    /// 获取UID
    /// </summary>
    public static String GetUID() {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // Returns the bridge's string as is, with no parsing.
        return jc.CallStatic<String>("getUID");
    }

    public static JObject GetConfig()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // A null string yields null; non-null text must be a JSON object, or JObject.Parse throws.
        string s = jc.CallStatic<String>("getConfig");

        if (s != null)
            return JObject.Parse(s);

        return null;
    }

    public static JObject GetUserInfo()
    {
       
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // Same null handling and parsing rule as GetConfig.
        string s= jc.CallStatic<String>("getUserInfo");

        if (s != null)
            return JObject.Parse(s);
        
        return null;
    }
    public static string GetUserToken()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        string s=jc.CallStatic<String>("getUserToken");
        return s;
    }

    public static bool IsAdPermission()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        return jc.CallStatic<bool>("isAdPermission");
    }

    public static bool IsActiveAppAdPermission()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        return jc.CallStatic<bool>("isActiveAppAdPermission");
    }

    public static void RequestActivePersmission(string pos)
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // pos is passed to the bridge unchanged.
        jc.CallStatic("requestActivePersmission", pos);
    }

    public static bool IsLogin()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        return jc.CallStatic<bool>("isLogin");
    }

    public static void SetMaxLevel(int level) {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // level goes to the bridge as an int argument.
        jc.CallStatic("setMaxLevel", level);
    }



    /// <summary>
    /// 展示协议
    /// </summary>
    public static void ShowXieYi(){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showXieYi");
    }

    /// <summary>
    /// 展示隐私
    /// </summary>
    public static void ShowYinSi(){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showYinSi");
    }

    public static string GetVersionInfo() {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        string s=jc.CallStatic<String>("getVersionInfo");
        return s;
    }
    public static void AppExit() {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("appExit");
    }

    // 注销账号
    public static void RemoveAccount(Action<JObject> cbSuccess = null, Action<string> cbFail = null)
    {
        // Goes through the JObject overload of ExecAndroidAction, so cbSuccess receives the raw
        // reply when code is 0.
        NativeAsyncApi.Instance.ExecAndroidAction("removeAccount", cbSuccess, cbFail);
    }
    //退出登录
    public static void LogOut(Action<JObject> cbSuccess = null, Action<string> cbFail = null) 
    {
        // Same reply handling as RemoveAccount.
        NativeAsyncApi.Instance.ExecAndroidAction("logOut", cbSuccess, cbFail);
    }

    /// <summary>
    /// 判断插屏是否加载完成
    /// </summary>
    public static bool IsInstlAdReady(){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        return  jc.CallStatic<bool>("IsInstlAdReady");
    }

    /// <summary>
    /// 判断悬浮组件是否加载完成
    /// </summary>
    public static bool IsFlowAdReady(){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        return  jc.CallStatic<bool>("isFlowAdReady");

    }



    /// <summary>
    /// 显示悬浮组件
    /// </summary>
    /// <param name="data"></param>
    public static void ShowFlowAd(string data=""){
       
    }

    /// <summary>
    /// 隐藏悬浮组件
    /// </summary>
    /// <param name="data"></param>
    public static void HideFlowAd(string data=""){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // data defaults to the empty string and is passed through unchanged, as in the other ad
        // show and hide calls below.
        jc.CallStatic("hideFlowAd",data);

    }

    /// <summary>
    /// 显示Banner广告
    /// </summary>
    /// <param name="data"></param>
    public static void ShowBannerAd(string data=""){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showBannerAd",data);
    }

    /// <summary>
    /// 隐藏Banner广告
    /// </summary>
    /// <param name="data"></param>
    public static void HideBannerAd(string data=""){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("hideBannerAd",data);
    }

    /// <summary>
    /// 显示开屏
    /// </summary>
    /// <param name="data"></param>
    public static void ShowSplashAd(string data=""){
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showSplashAd",data);
    }

    public static void ShowPayUI()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("showPayUI");
    }

    public static void HideSplash()
    {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        jc.CallStatic("hideSplash");
    }

    /// <summary>
    /// 统计
    /// </summary>
    /// <param name="eventName"></param>
    public static void ReportAppLog(string eventName, string data = null) {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // data may be null; both arguments go to reportAppLog as given.
        jc.CallStatic("reportAppLog", eventName, data);
    }

    /// <summary>
    /// 判断服务器返回的标记位
    /// </summary>
    public static string IsRedConfig(string data) {
        using AndroidJavaClass jc = new AndroidJavaClass(NativeDef.ANDROID_CLASS);
        // Returns the bridge's string answer for the given data unchanged, leaving its meaning to
        // the caller.
        return jc.CallStatic<string>("isRedConfig", data);

    }

    /// <summary>
    /// 微信登录
    /// </summary>
    public static void SendLoginWX()
    {
        // Uses the JObject overload; the reply contents are discarded, and only WX_LOGIN_SUCCESS
        // or WX_LOGIN_FAIL is emitted, with a null payload.
        NativeAsyncApi.Instance.ExecAndroidAction("loginWx", (JObject res) =>
        {
            EventBus.GetInstance().Emit(EventDef.WX_LOGIN_SUCCESS, null);
        }, (string err) =>
        {
            EventBus.GetInstance().Emit(EventDef.WX_LOGIN_FAIL, null);
        });
    }
}
