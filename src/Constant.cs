/*
 * Gathers the game's shared constants: relative server paths, test login values, compile-time mode
 * switches, units and enums. Alongside them sit stateless helpers for number and time formatting,
 * hex colours, double Base64, JSON fields, text filtering, and LeanTween-driven timers, fades and
 * sways. Nearly everything is static and independent; the one piece of mutable state is the
 * private counter behind GetEventKey. CountDownTimer and both sway helpers call LeanTween.cancel
 * on the target first, so they also end any fade or other tween running on that object.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Text;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Globalization;

public static class Constant
{
    public const string GAME_NAME = "欢乐采摘园";

    /// <summary>
    /// 动态资源地址
    /// </summary>
    public const string SERVER_URL = "http://test.api.orchard.example/";
    public const string TASK_SERVER_URL = "http://test.api.quest.example/";
    public const string PRODUCT = "hlczy";
    /// <summary>
    /// Starts with '?', so TASK_INFO, TASK_REWARD and both red packet receive paths already carry a
    /// query string, and any extra parameter has to be added with '&amp;'.
    /// </summary>
    public const string PRODUCT_URL = "?product=" + PRODUCT;
    /*平台名称，例如解锁吧，抖音，巨量引擎*/
    public const string TEST_CHANNEL = "juliang1_1";
    /*玩家登陆验证码*/
    public const string TEST_TOKEN = "TEST_TOKEN_PLACEHOLDER";
    /*玩家Uid*/
    public const string TEST_UID = "10301";
    /*平台渠道大类*/
    public const string TEST_PLATFORM = "juliang";
    /*投放组*/
    public const string TEST_GROUP = "common1_xxxx";
    /*投放点方案*/
    public const string TEST_PLAN = "plan001";

    public const string VISIT = "user/visit";
    public const string GAME_TREE = "game/info";
    public const string SELL_NOTICE = "game/sell/notice";

    public const string COLLECT_WATER = "game/water/collect";
    public const string COLLECT_WATER_POS = "water_collect";
    public const string COLLECT_WATER_INFO = "game/water/collect/info";
    public const string COLLECT_WATER_INFO_POS = "water_collect_info";

    public const string COLLECT_SUN = "game/sun/collect";
    public const string COLLECT_SUN_POS = "sun_collect";
    public const string COLLECT_SUN_INFO = "game/sun/collect/info";
    public const string COLLECT_SUN_INFO_POS = "sun_collect_info";

    public const string GAIN_SUN = "game/sun/gain";
    public const string GAIN_SUN_POS = "sun_gain";
    public const string GAIN_SUN_INFO = "game/sun/gain/info";
    public const string GAIN_SUN_INFO_POS = "sun_gain_info";

    public const string COLLECT_FRUIT = "game/water/collect";
    public const string COLLECT_FRUIT_POS = "water_collect";
    public const string COLLECT_FRUIT_INFO = "game/water/collect/info";
    public const string COLLECT_FRUIT_INFO_POS = "water_collect_info";
    public const string GROWTH_FLUID_INFO = "game/growthfluid/info";
    public const string GROWTH_FLUID = "game/growthfluid";
    public const string GROWTH_FLUID_POS = "growth_fluid";

    #region 成长液加速按钮=》果实成熟加速
    public const string ACCELERATE_INFO = "game/fruit/accelerate/info";
    public const string ACCELERATE_INFO_POS = "fruit_accelerate_info";
    public const string ACCELERATE_FRUIT = "game/fruit/accelerate";
    public const string ACCELERATE_FRUIT_MATURE_POS = "fruit_mature";
    public const string ACCELERATE_FRUIT_POS = "fruit_accelerate";
    #endregion
    public const string AD_CLICK_INFO = "game/ad/click/info";
    public const string FLY_BOX_SUCCESS = "game/flybox/success";
    public const string FLY_BOX_REWARD = "game/flybox/reward";

    /// <summary>
    /// 果实售卖存入钱袋
    /// </summary>
    public const string FRUIT_GAINSELL = "game/fruit/gainsell";

    public const string WX = "user/wx";

    /// 关卡列表 新添加
    public const string LEVELLIST = "stage/list";
    public const string GAME_CONF = "client/conf";
    public const string VERSION = "client/version";
    public const string AD = "ad/conf";

    /// <summary>
    /// -----pay-----
    /// </summary>
    public const string PAY_INFO = "pay/info";
    public const string PAY_LIST = "pay/list";
    public const string PAY_START = "pay/start";
    public const string PAY_HISTORY = "pay/history";
    public const string REWARD_HISTORY = "game/gold/history";
    public const string DAILY_SIGNIN_INFO = "game/sign/info";
    public const string DAILY_SIGNIN = "game/sign/save";
    public const string REWARD = "reward";
    public const string REWARDAD = "rewardad";
    public const string REWARD_AD_CONFIG = "reward/ad";

    public const string TASK_INFO = "task/info" + PRODUCT_URL;
    public const string TASK_REWARD = "task/reward" + PRODUCT_URL;

    /// <summary>
    /// 安卓跳转类
    /// </summary>
    public const string ANDOID_CLASS = "UnityBridge";
    public const string ANDOID_METHOD_POST = "postMessage";

    /// <summary>
    /// 领取微信红包接口
    /// </summary>
    public const string USER_REDPACKET_GET = "user/redpacket/get";

    public const string TURNTABLE_DATA = "game/wheel/info";
    public const string TURNTABLE_RUN = "game/wheel/lottery/info";
    public const string TURNTABLE_RECEIVE = "game/wheel/lottery/reward";
    public const string TURNTABLE_HISTORY = "game/wheel/history";
    public const string TURNTABLE_RESET = "game/wheel/reset";
  
    public const string GRASS_INFO = "game/grass/info";
    public const string CUT_GRASS = "game/grass/clear";

    public const string FRUIT_GAIN_INFO = "game/fruit/gain/info";
    public const string FRUIT_GAIN = "game/fruit/gain";

    public const string CASK_INFO = "game/bag/info";
    public const string MARKET_INFO = "game/market/info";
    public const string MARKET_SELL = "game/market/sell";
    public const string MARKET_FUTUREPRICE = "game/market/futureprice";

    public const string TUTORIAL_FINISH = "game/tutorial/finish";

    public const string TOOL_OPENSPECIAL = "tool/openspecial";

    #region 邀请相关
    public const string INVITE_INFO = "user/invite/info";
    public const string INVITE_RECORD = "user/invite/history";

    public static readonly int[] ONLINE_RE_IDS = new int[] { 11, 12 };
    public static readonly int[] INSTER_RE_IDS = new int[] { 14 };

    /// <summary>
    /// Both receive paths are the same string as TASK_REWARD, product query included.
    /// </summary>
    public const string ONLINE_RED_PACKET_RECEIVE = "task/reward" + PRODUCT_URL;
    public const string INSTER_RED_PACKET_RECEIVE = "task/reward" + PRODUCT_URL;

    #endregion

    #region EmailURL
    public const string SEND_URL = "log@mail.example";
    public const string SEND_PW = "SMTP_PASSWORD_PLACEHOLDER";
    #endregion

    public enum RewardKey
    {
        golden_apple,
        red_apple,
        sun,
        gold,
        coupon,
        asset,
    }

    public enum GameMode
    { nomal, nowater }

    public enum TestMode
    { open, close }

    public enum ConnectMode
    { local,onlien}

    public enum AndroidPost
    { unity,android}

    /// <summary>
    /// These switches are const, so each use is fixed when compiling and changing a mode means
    /// rebuilding; the branch not chosen is still compiled.
    /// </summary>
    public const GameMode GameModeState = GameMode.nowater;
    public const TestMode TestModeState = TestMode.close;
    public const bool IS_HIGH = false;
    public const ConnectMode ConnectModeState = ConnectMode.onlien;
    public const AndroidPost AndroidPostState = AndroidPost.android;

    public const string ANDROIDCLASS = "com.evvotro.brigde.UnityBridge";
    //翻译
    public const string CN = "china";
    public const string US = "usa";

    public const string MASS_UNIT = "g";
    public const string APPLE_UNIT = "";
    public const int WATER_UNIT = 1000;

    public const float TILE_DISTANCE_MAX = 0.5f;
    public const float TILE_DISTANCE_MIN = 0.01f;

    public const float PIXELRATE = 0.4658475f;

    public const string oss = "http://m.static.example/pintu/mapData-1.json";

    /// <summary>
    /// Picks the tier from the absolute value, so negatives keep their sign: 1234567 is below 1e9
    /// but not below 1e6, so it becomes 1.234567 and prints as 1.23M. Math.Round on decimal rounds
    /// halves to even, so 2.345 with two places gives 2.34.
    /// </summary>
    public static string ConvertToKMG(decimal data, int decimalPlaces = 2)
    {
        string unit = "";
        int limit = WATER_UNIT;
        // Math.Pow returns double, but 1000 squared, cubed and to the fourth are exact in double,
        // so the decimal bounds are exactly 1e6, 1e9 and 1e12.
        if (Math.Abs(data) < limit)
        {
            unit = "";
            return Math.Round(data, decimalPlaces) + unit;
        }
        else if (Math.Abs(data) < (decimal)Math.Pow(limit, 2))
        {
            unit = "K";
            return Math.Round(data / limit, decimalPlaces) + unit;
        }
        else if (Math.Abs(data) < (decimal)Math.Pow(limit, 3))
        {
            unit = "M";
            return Math.Round(data / (decimal)Math.Pow(limit, 2), decimalPlaces) + unit;
        }
        else if (Math.Abs(data) < (decimal)Math.Pow(limit, 4))
        {
            unit = "G";
            return Math.Round(data / (decimal)Math.Pow(limit, 3), decimalPlaces) + unit;
        }
        else
        {
            // There is no tier above T, so 5e15 prints as 5000T.
            unit = "T";
            return Math.Round(data / (decimal)Math.Pow(limit, 4), decimalPlaces) + unit;
        }
    }

    /// <summary>
    /// Strips any 0x and # prefixes, then reads the first six hex digits as red, green and blue
    /// scaled to 0..1, so FF8000 gives (1, 0.502, 0, 1). Fewer than six digits makes Substring
    /// throw, and a non-hex character makes byte.Parse throw.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.Replace("0x", string.Empty);
        hex = hex.Replace("#", string.Empty);
        var maxByte = 0xFF;

        var a = maxByte;
        var r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        var g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        var b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);

        float maxByteF = maxByte;
        float v = maxByteF / a;
        float rf = r / maxByteF;
        float gf = g / maxByteF;
        float bf = b / maxByteF;

        // Only a string of exactly eight digits supplies alpha, from its last pair; seven, nine or
        // more digits leave the extra characters unread and the colour opaque.
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
            v = a / maxByteF;
        }
        return new Color(rf, gf, bf, v);
    }

    /// <summary>
    /// Reads whole or fractional seconds since the Unix epoch with double.Parse under the current
    /// culture, so text that is not a number throws FormatException.
    /// </summary>
    public static DateTime TimeStampToDateTime(string timeStamp)
    {
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        double lTime = double.Parse(timeStamp);
        // The offset of the moment itself is used, so summer time is counted.
        return TimeZoneInfo.ConvertTime(dtStart.AddSeconds(lTime), TimeZoneInfo.Local);
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, leaving hours unpadded and dropping empty
    /// leading fields: 3725 gives 1:02:05, 125 gives 02:05 and 45 gives 00:45.
    /// </summary>
    public static string FormatTime(float s)
    {
        int h, m, S_tmp;
        h = (int)s / 3600;
        s -= h * 3600;
        m = (int)s / 60;
        s -= m * 60;
        S_tmp = (int)s;
        string str = "";
        if (h > 0)
        {
            str = h.ToString() + ":" + m.ToString("00") + ":" + S_tmp.ToString("00");
        }
        if (h == 0 && m > 0)
        {
            str = m.ToString("00") + ":" + S_tmp.ToString("00");
        }
        if (h == 0 && m == 0)
        {
            str = "00:" + S_tmp.ToString("00");
        }
        // Every negative input ends as an empty string: a negative hour or minute field matches
        // none of the branches above, and a lone negative seconds field is caught here.
        if (S_tmp < 0)
        {
            return "";
        }
        return str;
    }

    /// <summary>
    /// Always shows three fields padded to two digits, so 59 gives 00:00:59; hours past 99 simply
    /// widen, so 360000 gives 100:00:00.
    /// </summary>
    public static string AccCDFormatTime(float s)
    {
        int h, m, S_tmp;
        h = (int)s / 3600;
        s -= h * 3600;
        m = (int)s / 60;
        s -= m * 60;
        S_tmp = (int)s;
        string str = "";

        str = h.ToString("00") + ":" + m.ToString("00") + ":" + S_tmp.ToString("00");
        if (S_tmp < 0)
        {
            return "";
        }
        return str;
    }
    /// <summary>
    /// Divides by 1000 and rounds to the nearest integer, so 1499 gives 1 and 1501 gives 2.
    /// </summary>
    public static int FormatMass(float m)
    {
        return Mathf.RoundToInt(m * 0.001f);
    }

    public static string GetTimeStampStr(bool inSeconds = false)
    {
        return "?v=" + GetTimeStamp(inSeconds);
    }

    public static long GetTimeStamp(bool inSeconds = true)
    {
        // The epoch here has unspecified kind, and DateTime subtraction ignores kind, so the span
        // is measured from the Unix epoch in UTC; Convert.ToInt64 then rounds the fractional total
        // to the nearest whole unit.
        TimeSpan cha = (DateTime.UtcNow - new DateTime(1970, 1, 1));
        long t;
        if (inSeconds)
        {
            t = Convert.ToInt64(cha.TotalSeconds);
        }
        else
        {
            t = Convert.ToInt64(cha.TotalMilliseconds);
        }
        return t;
    }

    /// <summary>
    /// Rises by 180/π, about 57.3, on each GetEventKey call and is never reset.
    /// </summary>
    private static float keyL = 0;
    /// <summary>
    /// Appends the growing counter's text to the millisecond timestamp, so two calls in the same
    /// millisecond still give different keys.
    /// </summary>
    public static string GetEventKey()
    {
        TimeSpan cha = (DateTime.UtcNow - new DateTime(1970, 1, 1));
        keyL += 180 / Mathf.PI;
        long t = Convert.ToInt64(cha.TotalMilliseconds);
        return t + keyL.ToString();
    }

    public static bool IsURLStr(string s)
    {
        if (s.Contains("https://"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Treats null, the empty string and the word null in lower, capitalised or upper case as
    /// empty; other casings such as nULL, and whitespace-only text, do not count.
    /// </summary>
    public static bool IsNullStr(string s)
    {
        if (s == null || s.Equals("null") || s.Equals("Null") || s.Equals("NULL") || s.Equals(string.Empty) || string.IsNullOrEmpty(s))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 将bool值转换为结果对比所用的数值，返回值为int类型的整数，当传入值为true时返回1，当传入值为false时返回-1
    /// </summary>
    public static int BoolToCompareInt(bool v)
    {
        if (v)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// 将bool值转换为0或1的整数，返回值为int类型的整数，当传入值为true时返回1，当传入值为false时返回0
    /// </summary>
    public static int BoolToInt(bool v)
    {
        if (v)
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 将0或1转换为bool值
    /// </summary>
    public static bool IntToBool(int v)
    {
        // Only exactly 1 gives true; 0, negatives and values of 2 or more all give false.
        if (v == 0)
        {
            return false;
        }
        else if (v == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断一个字符串是不是整数型
    /// </summary>
    public static bool IsNumber(string message)
    {
        // Accepts only what fits in a 32-bit int, with an optional sign and surrounding
        // whitespace; 1.5 and 2147483648 both throw inside and return false.
        try
        {
            Convert.ToInt32(message);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    public static void CountDownTimer(GameObject obj, float startTime, Action<float> callBack, bool isCountDown = true)
    {//默认为倒计时
        // Rounds to whole seconds and calls back at once, then once a second. Counting down from 3
        // reports 3, 2, 1, 0; the tick that sees 0 cancels the repeat before making its last
        // callback.
        startTime = Mathf.Round(startTime);
        // Cancels every LeanTween tween on obj, so only one timer runs per object and any other
        // tween on it stops as well.
        LeanTween.cancel(obj);
        if (isCountDown)
        {//倒计时
            callBack(startTime--);
            LeanTween.delayedCall(obj, 1, () =>
            {
                if (startTime <= 0)
                {
                    LeanTween.cancel(obj);
                }
                callBack(startTime--);
            }).setRepeat(-1);
        }
        else
        {
            // Counting up to a rounded start of 3 reports 0, 1, 2, 3, and stops on the tick where
            // time reaches the start value.
            int time = 0;
            callBack(time++);
            LeanTween.delayedCall(obj, 1, () =>
            {
                if (time >= startTime)
                {
                    LeanTween.cancel(obj);
                }
                callBack(time++);
            }).setRepeat(-1);
        }
    }

    public static LTDescr FadeIn(GameObject obj, float time, Action callBack = null)
    {
        // Adds a CanvasGroup when missing and always animates alpha from 0 to 1, whatever the
        // current alpha. The optional callback runs on completion, and the returned descriptor
        // lets the caller chain or cancel the fade.
        CanvasGroup cGroup = obj.GetComponent<CanvasGroup>();
        if (cGroup == null)
        {
            cGroup = obj.AddComponent<CanvasGroup>();
        }
        return LeanTween.value(obj, (float val) =>
        {
            cGroup.alpha = val;
        }, 0, 1, time).setEaseOutQuart().setOnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    /// <summary>
    /// Mirror of FadeIn, animating alpha from 1 down to 0 with the same easing.
    /// </summary>
    public static LTDescr FadeOut(GameObject obj, float time, Action callBack = null)
    {
        CanvasGroup cGroup = obj.GetComponent<CanvasGroup>();
        if (cGroup == null)
        {
            cGroup = obj.AddComponent<CanvasGroup>();
        }
        return LeanTween.value(obj, (float val) =>
        {
            cGroup.alpha = val;
        }, 1, 0, time).setEaseOutQuart().setOnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    const float shakingV = 0.2f;
    const float shakingAge = 15f;
    /// <summary>
    /// Stops and resets first, then chains four rotations about z: to -15 degrees in 0.1 s, to +15
    /// and back to -15 in 0.2 s each, then to 0 in 0.1 s, 0.6 s in all.
    /// </summary>
    public static void StartSwayAnimation(GameObject obj)
    {
        if (obj != null)
        {
            StopSwayAnimation(obj);
            obj.gameObject.LeanRotateZ(-shakingAge, 0.1f).setOnComplete(() =>
            {
                obj.gameObject.LeanRotateZ(shakingAge, shakingV).setOnComplete(() =>
                {
                    obj.gameObject.LeanRotateZ(-shakingAge, shakingV).setOnComplete(() =>
                    {
                        obj.gameObject.LeanRotateZ(0, 0.1f);
                    });
                });
            });
        }
    }

    public static void StopSwayAnimation(GameObject obj)
    {
        if (obj != null)
        {
            LeanTween.cancel(obj.gameObject);
            obj.gameObject.transform.rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Divides by 1000 and rounds to a whole number, halves to even, before adding the g unit: 2500
    /// gives 2g and 3500 gives 4g.
    /// </summary>
    public static string WaterNumFormat(decimal num)
    {
        return Math.Round(num / (decimal)WATER_UNIT) + MASS_UNIT;
    }

    /// <summary>
    /// Floors to the given number of decimals, so 3.14159 with 2 becomes 3.14. The F format without
    /// a precision then prints the current culture's default count of decimals, which is two under
    /// the invariant culture.
    /// </summary>
    public static string ToFixedFloor(float num, int digits)
    {
        int p = (int)Math.Pow(10, digits);
        double n = Math.Floor(num * p) / p;
        return string.Format("{0:F}", n);
    }

    /// <summary>
    /// Reads seconds since the Unix epoch in UTC, converts them to the local zone and formats the
    /// result with fmt under the current culture.
    /// </summary>
    public static string Unix2Str(long unixTimestamp, string fmt)
    {
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return TimeZoneInfo.ConvertTime(startTime.AddSeconds(unixTimestamp), TimeZoneInfo.Local).ToString(fmt);
    }

    /// <summary>
    /// Same layout as the float overload but on whole seconds, so there is no fraction to truncate;
    /// negative input again gives an empty string.
    /// </summary>
    public static string FormatTime(long s)
    {
        long h, m, S_tmp;
        h = s / 3600;
        s -= h * 3600;
        m = s / 60;
        s -= m * 60;
        S_tmp = s;
        string str = "";
        if (h > 0)
        {
            str = h.ToString() + ":" + m.ToString("00") + ":" + S_tmp.ToString("00");
        }
        if (h == 0 && m > 0)
        {
            str = m.ToString("00") + ":" + S_tmp.ToString("00");
        }
        if (h == 0 && m == 0)
        {
            str = "00:" + S_tmp.ToString("00");
        }
        if (S_tmp < 0)
        {
            return "";
        }
        return str;
    }

    public static double GetSubTime(DateTime t1, DateTime t2)
    {
        return (t1 - t2).TotalSeconds;
    }

    /// <summary>
    /// Replaces the value of an existing property or appends a new one; both paths change the
    /// JObject in place.
    /// </summary>
    public static void SetField(ref JObject data, string key, JToken v)
    {
        if (HasField(data, key))
        {
            data[key].Replace(v);
        }
        else
        {
            data.Add(key, v);
        }
    }

    /// <summary>
    /// Scans properties in order, comparing keys ordinally and case-sensitively, so lookup time
    /// grows with the number of properties.
    /// </summary>
    public static bool HasField(JObject data, string key)
    {
        foreach (var item in data)
        {
            if (item.Key == key)
            {
                return true;
            }
        }
        return false;
    }

    public static int GetFieldCount(JObject data)
    {
        int c = 0;
        foreach (var item in data)
        {
            c++;
        }
        return c;
    }

    /// <summary>
    /// 判断是否带有敏感词汇
    /// </summary>
    public static bool HasShieldStr(string str)
    {
        // Flags text containing http or .com, case-sensitively; the loop checks both words even
        // after a match.
        bool result = false;
        List<string> dir = new List<string>();
        dir.Add("http");
        dir.Add(".com");
        for (int i = 0; i < dir.Count; i++)
        {
            if (str.Contains(dir[i]))
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 屏蔽掉字符串中敏感词汇
    /// </summary>
    public static string ShieldStr(string str)
    {
        // Removes, in order, the dot-separated segments of SERVER_URL, then slashes, http, dots,
        // com and newlines, each with Replace on every occurrence.
        List<string> dir = new List<string>();
        dir.AddRange(SERVER_URL.Split('.'));
        dir.Add("/");
        dir.Add("http");
        dir.Add(".");
        dir.Add("com");
        dir.Add("\n");
        for (int i = 0; i < dir.Count; i++)
        {
            str = str.Replace(dir[i], "");
        }
        return str;
    }


    public static string GetAppleName(Apple.AppleType appleType)
    {
        switch (appleType)
        {
            case Apple.AppleType.golden: return "金苹果";
            case Apple.AppleType.red: return "红苹果";
            default: return "";
        }
    }

    public static string GetAppleName(string mode)
    {
        return GetAppleName(StringToAppleType(mode));
    }

    /// <summary>
    /// Enum.Parse here is case-sensitive and throws ArgumentException for an unknown name; a
    /// numeric string is accepted as the underlying value.
    /// </summary>
    public static Apple.AppleType StringToAppleType(string str)
    {
        return (Apple.AppleType)Enum.Parse(typeof(Apple.AppleType), str);
    }
    /// <summary>
    /// Cuts to seven characters plus ... before removing newlines and backslashes, so names
    /// containing those end up shorter: ab, newline, cdefgh becomes abcdef....
    /// </summary>
    public static string NameFormat(string str)
    {
        if (str.Length > 7)
        {
            str = str.Substring(0, 7) + "...";
        }
        List<string> dir = new List<string>();
        dir.Add("\n");
        dir.Add("\\");
        for (int i = 0; i < dir.Count; i++)
        {
            str = str.Replace(dir[i], "");
        }
        return str;
    }

    /// <summary>
    /// Inverse of Base64Encode: the string is encoded twice, so it must be decoded twice.
    /// </summary>
    public static string Base64Decode(string str)
    {
        // Both rounds use Encoding.Default, so only text encoded by Base64Encode under the same
        // default encoding comes back unchanged; malformed input throws FormatException.
        byte[] bytes = Convert.FromBase64String(str);
        bytes = Convert.FromBase64String(Encoding.Default.GetString(bytes));
        return Encoding.Default.GetString(bytes);
    }

    public static string Base64Encode(string str)
    {
        string str1 = Convert.ToBase64String(Encoding.Default.GetBytes(str));
        return Convert.ToBase64String(Encoding.Default.GetBytes(str1));
    }

    /// <summary>
    /// Shows the F2 form unless it ends in 00. In that case it keeps the raw string up to four
    /// characters past its last 00: 12.5 gives 12.50, 0.001234 gives 0.0012 and 5 gives 5.
    /// </summary>
    public static string GetNutritionProgressStr(decimal num)
    {
        string numStr = num.ToString();
        string _numStr = (num).ToString("F2");
        Debug.Log("--------------------------------num " + num);
        Debug.Log("--------------------------------numStr " + numStr);
        // Searched in the unformatted text; for 5 there is no 00, so start is -1 and to is 3,
        // which is then capped at the length of 1.
        int start = numStr.LastIndexOf("00");
        if (_numStr.LastIndexOf("00") == _numStr.Length - 2)
        {
            int to = start + 4;
            if (to > numStr.Length)
            {
                to = numStr.Length;
            }
            _numStr = numStr.Substring(0, to);
        }

        return _numStr;
    }

    public enum RECEIVE_STATE
    {
        /// <summary>
        /// 成功
        /// </summary>
        success,
        /// <summary>
        /// 领取失败
        /// </summary>
        fail,
        /// <summary>
        /// 未看全广告关闭
        /// </summary>
        close,
    }

    /// <summary>
    /// Values are numbered from 0 in declaration order, so inserting one shifts the numbers of all
    /// later values.
    /// </summary>
    public enum AdType
    {
        none,
        splash,
        flow,
        reward,
        fullvideo,
        banner,
        instl,
        normal,
        advd,
        video,
        ordinary,
    }

    /// <summary>
    /// A struct that only holds const strings; the names are reached as ConditionType.ad and so on,
    /// with no instance needed.
    /// </summary>
    public struct ConditionType
    {
        public const string ad = "ad";
        public const string adset = "adset";
        public const string special = "special";
        public const string share = "share";
    }
}
