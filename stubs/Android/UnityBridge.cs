// Stand-in for the game's Android side (Java class com.evvotro.brigde.UnityBridge, with the ad SDK,
// WeChat login and analytics behind it; not available here). postMessage answers one frame later
// through UnitySendMessage("SentManager", "OnMessageReceive", {handler, error, data}), as on a device;
// direct calls answer from the device settings. Each call prints one line.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AndroidSide
{
    /// <summary>What the device knows: login state, user, ad answers. Read from a JSON file.</summary>
    public class DeviceSettings
    {
        public bool login = true;
        public string uid = "10301";
        public string nickname = "";
        public string avatar = "";
        public float ecpm = 30;
        public string ad_platform = "stand_in";
        public string sub_ad_platform = "stand_in";
        public bool show_click_ecpm_button = true;
        public int shanhu_task_valid = 1;
        // 非空时登录或退出登录失败，以此为错误信息
        public string login_wx_error;
        public string log_out_error;

        public static DeviceSettings Load(string file) =>
            File.Exists(file) ? JsonConvert.DeserializeObject<DeviceSettings>(File.ReadAllText(file)) : new DeviceSettings();
    }

    public class UnityBridge
    {
        public const string ClassName = "com.evvotro.brigde.UnityBridge";

        readonly GameServer _server;
        public readonly DeviceSettings settings;

        public UnityBridge(GameServer server, DeviceSettings settings)
        {
            _server = server;
            this.settings = settings;
        }

        /// <summary>Registers this stand-in for the Java class the game calls.</summary>
        public void Register() => AndroidJavaObject.Register(ClassName, this);

        static void Print(string line) => Console.WriteLine("[device] " + line);

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogError($"UnitySendMessage: no object named {objectName}");
                return;
            }
            target.SendMessage(methodName, message);
        }

        void Answer(string handler, object data, string error = null)
        {
            var reply = JsonConvert.SerializeObject(new { handler, error, data });
            EngineLoop.NextFrame(() => UnitySendMessage("SentManager", "OnMessageReceive", reply));
        }

        public void postMessage(string json)
        {
            var msg = JObject.Parse(json);
            string action = (string)msg["action_name"];
            string handler = (string)msg["handler"];
            switch (action)
            {
                case "requestNet":
                    JObject envelope;
                    try
                    {
                        envelope = _server.Handle((string)msg["route_path"], (string)msg["logic_api"], msg["params_data"]);
                    }
                    catch (Exception e)
                    {
                        Answer(handler, null, e.Message);
                        return;
                    }
                    Answer(handler, envelope);
                    return;
                // On a device, the ad SDK behind the Java class shows the ad; here no ad is shown,
                // and every ad answers as watched to the end, with the ecpm and platforms from the
                // settings and a fixed plan and group.
                case "showReward":
                case "showFullVideoAd":
                    Print($"{action} {msg["params_data"]?.ToString(Formatting.None)}: watched to the end");
                    // The ad takes the screen, so the game loses focus until it ends.
                    EngineLoop.ApplicationFocus(false);
                    EngineLoop.NextFrame(() => EngineLoop.ApplicationFocus(true));
                    Answer(handler, new { is_complete = true, settings.ecpm, settings.ad_platform, settings.sub_ad_platform, plan = "stand_in", group = "stand_in" });
                    return;
                case "isShowClickEcpmButton":
                    Print($"{action}: {settings.show_click_ecpm_button}");
                    Answer(handler, new { isShow = settings.show_click_ecpm_button });
                    return;
                // On a device the login goes through WeChat; here it succeeds at once unless
                // login_wx_error is set, and in that case it fails with that text and login stays
                // as it was.
                case "loginWx":
                    Print($"{action}: {settings.login_wx_error ?? "logged in"}");
                    if (settings.login_wx_error == null) settings.login = true;
                    Answer(handler, new { }, settings.login_wx_error);
                    return;
                case "logOut":
                    Print($"{action}: {settings.log_out_error ?? "logged out"}");
                    if (settings.log_out_error == null) settings.login = false;
                    Answer(handler, new { }, settings.log_out_error);
                    return;
                case "removeAccount":
                    Print($"{action}: removed");
                    settings.login = false;
                    Answer(handler, new { });
                    return;
                default:
                    Print($"{action} {msg["params_data"]?.ToString(Formatting.None)}");
                    Answer(handler, new { });
                    return;
            }
        }

        public bool isLogin()
        {
            Print("isLogin: " + settings.login);
            return settings.login;
        }

        public string getUID()
        {
            Print("getUID: " + settings.uid);
            return settings.uid;
        }

        public string getUserInfo()
        {
            Print("getUserInfo: " + settings.nickname);
            return JsonConvert.SerializeObject(new { settings.nickname, settings.avatar });
        }

        public int isShanhuTaskValid()
        {
            Print("isShanhuTaskValid: " + settings.shanhu_task_valid);
            return settings.shanhu_task_valid;
        }

        /// <summary>
        /// Here these direct calls only print a line and show or report nothing; on a device they
        /// reach the Java class and the SDKs behind it.
        /// </summary>
        public void reportAppLog(string eventName, string data) => Print($"reportAppLog {eventName} {data}");
        public void hideFlowAd(string data) => Print("hideFlowAd " + data);
        public void showPopEcpmTask() => Print("showPopEcpmTask");
        public void showClickEcpmTask() => Print("showClickEcpmTask");
        public void showShanhuTask() => Print("showShanhuTask");
        public void showShanhuAd() => Print("showShanhuAd");
        public void hideShanhuAd() => Print("hideShanhuAd");
        public void showTaskList() => Print("showTaskList");
        public void showCbdTaskList() => Print("showCbdTaskList");
    }
}
