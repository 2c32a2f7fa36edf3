/*
 * Drives the main game screen through TestGame to check the timed red-envelope buttons, the
 * scrolling ticker, the gating of interstitial ads, the task buttons, calls arriving from the
 * Android side and QR code generation. Each test owns one TestGame in a using block. Canned server
 * replies and device values are changed with SetServer and SetDevice, either before Start or
 * between steps, and simulated time advances with Run("wait n"). Before an action, the test calls
 * TakeOutput and throws the result away, so the next TakeOutput is checked only against that
 * action's platform and server lines.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class AroundTreeTests
{
    const string Menu = "MainCanvas/MainUIGroup/GameMenu/";
    /// <summary>
    /// Text of the cloned toast prefab, where server and client messages are shown.
    /// </summary>
    const string Toast = "MainCanvas/toastUIPrf(Clone)/textContent";

    [Fact]
    public void TheOnlineRedEnvelopeOpensAfterItsCountdownAndPaysAfterAnAd()
    {
        using (var game = new TestGame())
        {
            game.Start();
            // Before the countdown has finished, the report returned by Tap is expected to say the
            // button is disabled.
            Assert.Contains("disabled", game.Tap(Menu + "onlineREBtn"));
            // Sixty simulated seconds finish the countdown that starts from the canned server
            // data, so the timer text turns to the claimable label.
            game.Run("wait 60");
            Assert.Equal("可领取", TestGame.Text(Menu + "onlineREBtn/timerText"));
            game.Tap(Menu + "onlineREBtn");
            game.TakeOutput();
            game.Tap("MainCanvas/OnlineRedEnvelopeUI/rewardBtn");
            var output = game.TakeOutput();
            // A rewarded ad at position 11 must come before the reward request. That request
            // carries task 11, and its param is itself a JSON string, so the ecpm of 35.5 shows up
            // with escaped quotes.
            Assert.Contains("showReward {\"pos\":\"11\"", output);
            Assert.Contains("[server] task/reward (task_api) {\"product\":\"hlczy\",\"uid\":10301,\"task_id\":11,\"conf_ver\":3,\"param\":\"{\\\"ecpm\\\":35.5", output);
            Assert.Equal("+100", TestGame.Text("MainCanvas/ReceiveCompleteUI/dlg/objReceiveInfo/receiveItem0/textNum"));
            // The server's task info is changed before OK is tapped, because the refresh after OK
            // reads it. With times_crt 2 and pro_crt 0, the button restarts a ten-minute
            // countdown, which reads 09:59 after the half-second wait.
            var tasks = game.Server("task/info");
            tasks["data"]["list"][0]["times_crt"] = 2;
            tasks["data"]["list"][0]["pro_crt"] = 0;
            game.SetServer("task/info", tasks);
            game.Tap("MainCanvas/ReceiveCompleteUI/okBtn");
            game.Run("wait 0.5");
            output = game.TakeOutput();
            Assert.Contains("[server] game/info", output);
            Assert.Contains("showPopEcpmTask", output);
            Assert.Equal("09:59", TestGame.Text(Menu + "onlineREBtn/timerText"));
        }
    }

    [Fact]
    public void ARedEnvelopeUsedUpOrRefusedShowsComeBackTomorrow()
    {
        using (var game = new TestGame())
        {
            // times_crt is set to 0 before Start. The test then expects a fifteen-minute
            // countdown, and the 900-second wait runs it out.
            var tasks = game.Server("task/info");
            tasks["data"]["list"][0]["times_crt"] = 0;
            game.SetServer("task/info", tasks);
            // A reply with code 0 but a zero asset is still expected to end in a toast that
            // carries the server's msg.
            game.SetServer("task/reward", new JObject { ["code"] = 0, ["msg"] = "红包已领完", ["data"] = new JObject { ["reward"] = new JObject { ["asset"] = 0 } } });
            game.Start();
            Assert.Equal("14:59", TestGame.Text(Menu + "onlineREBtn/timerText"));
            game.Run("wait 900");
            game.Tap(Menu + "onlineREBtn");
            game.Tap("MainCanvas/OnlineRedEnvelopeUI/rewardBtn");
            Assert.Equal("红包已领完", TestGame.Text(Toast));

            // A nonzero code also shows its msg. It then switches the button to the
            // come-back-tomorrow label, and later taps are refused as not interactable.
            game.SetServer("task/reward", new JObject { ["code"] = 9, ["msg"] = "活动已结束" });
            game.Tap(Menu + "onlineREBtn");
            game.Tap("MainCanvas/OnlineRedEnvelopeUI/rewardBtn");
            Assert.Equal("活动已结束", TestGame.Text(Toast));
            Assert.Equal("明日再来", TestGame.Text(Menu + "onlineREBtn/timerText"));
            Assert.Contains("not interactable", game.Tap(Menu + "onlineREBtn"));

            // After a restart in which the second task's times_crt is also 0, the button opens
            // straight in the come-back-tomorrow state.
            tasks["data"]["list"][1]["times_crt"] = 0;
            game.SetServer("task/info", tasks);
            game.Start();
            Assert.Equal("明日再来", TestGame.Text(Menu + "onlineREBtn/timerText"));
        }
    }

    [Fact]
    public void TheInsterRedEnvelopePaysWithoutAnAdOrHidesOnError()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.Run("wait 180");
            Assert.Equal("领金币", TestGame.Text(Menu + "insterREBtn/timerText"));
            game.Tap(Menu + "insterREBtn");
            game.TakeOutput();
            game.Tap("MainCanvas/InsterRedEnvelopeUI/rewardBtn");
            var output = game.TakeOutput();
            // This envelope pays task 14 without any rewarded ad.
            Assert.DoesNotContain("showReward", output);
            Assert.Contains("\"task_id\":14", output);
            Assert.Equal("+100", TestGame.Text("MainCanvas/ReceiveCompleteUI/dlg/objReceiveInfo/receiveItem0/textNum"));

            game.SetServer("task/reward", new JObject { ["code"] = 9, ["msg"] = "活动已结束" });
            // The second wait makes the button claimable again, so that the refused reward below
            // can be reached.
            game.Run("wait 186");
            game.Tap(Menu + "insterREBtn");
            game.Tap("MainCanvas/InsterRedEnvelopeUI/rewardBtn");
            Assert.Equal("活动已结束", TestGame.Text(Toast));
            // When the server refuses, the button is hidden and not just disabled.
            Assert.False(TestGame.Find(Menu + "insterREBtn").activeSelf);
        }
    }

    [Fact]
    public void TheTickerShowsOtherPlayersOneAfterAnother()
    {
        using (var game = new TestGame())
        {
            game.Start();
            const string ticker = Menu + "topToastUIPrf(Clone)/textContent";
            // The first ticker line uses color tags around the player name and the amount.
            Assert.Equal("<color=#f7d66e>小明</color>提现了<color=#f7d66e>0.3元</color>", TestGame.Text(ticker));
            game.Run("wait 4");
            // After four seconds the ticker clone no longer exists, so Find returns null.
            Assert.Null(TestGame.Find(ticker));
            game.Run("wait 5");
            Assert.Equal("<color=#f7d66e>果园达人小红花</color>售卖了2个金苹果，获得了<color=#f7d66e>200金币</color>", TestGame.Text(ticker));
            game.TakeOutput();
            game.Run("wait 8");
            // Eight more seconds lead to a new game/sell/notice request.
            Assert.Contains("[server] game/sell/notice", game.TakeOutput());
        }
    }

    [Fact]
    public void AnEmptyTickerAsksAgainAfterAPause()
    {
        using (var game = new TestGame())
        {
            // With an empty notice list there is nothing to show, so the client asks the server
            // again after a pause.
            game.SetServer("game/sell/notice", new JObject { ["code"] = 0, ["msg"] = "", ["data"] = new JArray() });
            game.Start();
            game.TakeOutput();
            game.Run("wait 10");
            var asks = game.TakeOutput().Split('\n').Count(l => l.Contains("game/sell/notice"));
            // A range is used rather than an exact count, so the check does not depend on where
            // the pause falls within the ten seconds.
            Assert.InRange(asks, 1, 2);
        }
    }

    [Fact]
    public void InterstitialAdsFollowTheRateAndDelayOfTheirPosition()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();
            game.TakeOutput();
            bool done = false;
            // apple_collect_open is expected to show its ad after a delay between 0.9 and 1.1
            // seconds, and to run the callback after that.
            gameMain.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.apple_collect_open, () => done = true);
            game.Run("wait 0.9");
            Assert.DoesNotContain("showInster", game.TakeOutput());
            game.Run("wait 0.2");
            Assert.Contains("showInster {\"pos\":\"apple_collect_open\"", game.TakeOutput());
            Assert.True(done);

            done = false;
            // market_open shows no ad within two seconds, yet the callback still runs. Callers can
            // therefore rely on it whether or not an ad appears.
            gameMain.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.market_open, () => done = true);
            game.Run("wait 2");
            Assert.DoesNotContain("showInster", game.TakeOutput());
            Assert.True(done);
        }
    }

    [Fact]
    public void TaskButtonsShowAsTheDeviceSaysAndOpenItsTasks()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.Tap(Menu + "UpTaskGroup/UpTaskBtn");
            game.Tap(Menu + "ShanhuGroup/ShanhuBtn");
            game.Tap(Menu + "MoreRewardBar/moreRewardBtn");
            var output = game.TakeOutput();
            Assert.Contains("showClickEcpmTask", output);
            Assert.Contains("showShanhuTask", output);
            Assert.Contains("showTaskList", output);

            // Device values hide the task buttons after a restart.
            game.SetDevice("show_click_ecpm_button", false);
            game.SetDevice("shanhu_task_valid", 0);
            game.Start();
            Assert.False(TestGame.Find(Menu + "UpTaskGroup/UpTaskBtn").activeSelf);
            Assert.False(TestGame.Find(Menu + "ShanhuGroup/ShanhuBtn").activeSelf);
            // Deactivating the group is expected to emit hideShanhuAd.
            TestGame.Find(Menu + "ShanhuGroup").SetActive(false);
            Assert.Contains("hideShanhuAd", game.TakeOutput());
        }
    }

    [Fact]
    public void TheAndroidSideCallsTheGameByName()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();
            game.TakeOutput();
            // "send SentManager X" simulates the Android side calling a method on the SentManager
            // object by name.
            game.Run("send SentManager RefreshUI");
            game.Run("send SentManager ShowRewardTaskAd");
            var output = game.TakeOutput();
            Assert.Contains("[server] game/info", output);
            Assert.Contains("showCbdTaskList", output);

            game.Run("send SentManager CloseAudio");
            Assert.False(gameMain.IsAudio);
            // The audio button's sprite name tracks the state: btnSA0 when off and btnSA1 when on.
            Assert.Equal("btnSA0", TestGame.Find("MainCanvas/SettingUI/audioSettingBtnImage").GetComponent<Image>().sprite.name);
            game.Run("send SentManager ClickAudioBtn");
            Assert.True(gameMain.IsAudio);
            game.Run("send SentManager OpenAudio");
            Assert.Equal("btnSA1", TestGame.Find("MainCanvas/SettingUI/audioSettingBtnImage").GetComponent<Image>().sprite.name);

            bool loggedIn = false;
            EventBus.GetInstance().AddListener(EventDef.WX_LOGIN_SUCCESS, o => loggedIn = true);
            game.Run("send SentManager WxLoginSuccess");
            Assert.True(loggedIn);

            game.Run("send SentManager OpenAboutUI");
            Assert.True(TestGame.Find("MainCanvas/HowToPlayUI/infoGroupA0/ok1Btn").activeInHierarchy);
            Assert.False(TestGame.Find("MainCanvas/HowToPlayUI/GuideMask").activeSelf);

            // SendMessage here reports the handler's exception wrapped in
            // TargetInvocationException, so the message for an unknown handler key is checked on
            // InnerException.
            var unknown = Assert.Throws<TargetInvocationException>(() =>
                GameObject.Find("SentManager").SendMessage("OnMessageReceive", "{\"handler\":\"no-such-key\",\"data\":{}}"));
            Assert.Contains("no corresponding handler", unknown.InnerException.Message);
        }
    }

    /// <summary>
    /// Reads a generated QR texture back to its text using ZXing.
    /// </summary>
    static string Decode(Texture2D texture)
    {
        // Unity's GetPixels32 returns rows from bottom to top. Row y of the gray buffer therefore
        // takes source row height-1-y; with height 256, row 0 reads row 255. Only the green
        // channel is used as the luminance byte.
        var pixels = texture.GetPixels32();
        var gray = new byte[pixels.Length];
        for (int y = 0; y < texture.height; y++)
        {
            for (int x = 0; x < texture.width; x++)
            {
                gray[y * texture.width + x] = pixels[(texture.height - 1 - y) * texture.width + x].g;
            }
        }
        var source = new RGBLuminanceSource(gray, texture.width, texture.height, RGBLuminanceSource.BitmapFormat.Gray8);
        // HybridBinarizer turns the gray image into black and white before the QR reader decodes
        // it. The reader throws if no code is found, which fails the test.
        return new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source))).Text;
    }

    [Fact]
    public void AQrcodeReadsBackToItsText()
    {
        Assert.Equal("https://game.example/invite?code=42", Decode(QrcodeUtils.MakeQrcodeTexture("https://game.example/invite?code=42", 256, 256)));
        // Non-ASCII text and the extra pair of arguments must also round-trip through the sprite's
        // texture.
        Assert.Equal("欢乐采摘园邀请你", Decode(QrcodeUtils.MakeQrcodeSprite("欢乐采摘园邀请你", 200, 200, 2, 3).texture));
        // The argument pair 1, 4 is expected to fail inside a dictionary lookup with
        // KeyNotFoundException.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => QrcodeUtils.MakeQrcodeTexture("x", 100, 100, 1, 4));
    }
}
