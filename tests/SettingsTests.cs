/*
 * Checks the settings screen, which is reached from the withdraw screen, through TestGame. The
 * tests cover the audio switch and whether it survives a restart, the agreement and policy texts,
 * signing out and removing the account, and how guests and approve mode hide or refuse the account
 * buttons. Failure and guest cases expect a toast that explains the refusal. Device values set
 * before Start decide whether the player is logged in and whether sign-out fails.
 */
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    const string Settings = "MainCanvas/SettingUI/";
    const string Toast = "MainCanvas/toastUIPrf(Clone)/textContent";

    /// <summary>
    /// The settings screen opens only from the withdraw screen, so every test goes through it.
    /// </summary>
    static void OpenSettings(TestGame game)
    {
        game.Tap("MainCanvas/MainUIGroup/GameMenu/withdrawBtn");
        game.Tap("MainCanvas/WithdrawUI/btnSettings");
    }

    [Fact]
    public void TheAudioChoiceIsKeptForTheNextStart()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();
            OpenSettings(game);
            Assert.Equal("btnSA1", TestGame.Find(Settings + "audioSettingBtnImage").GetComponent<Image>().sprite.name);
            // Tapping the switch turns audio off and changes the sprite to btnSA0.
            game.Tap(Settings + "audioSettingBtn");
            Assert.False(gameMain.IsAudio);
            Assert.Equal("btnSA0", TestGame.Find(Settings + "audioSettingBtnImage").GetComponent<Image>().sprite.name);

            // A second Start in the same TestGame must still find audio off, so the choice is
            // stored across restarts.
            gameMain = game.Start();
            Assert.False(gameMain.IsAudio);
            OpenSettings(game);
            Assert.Equal("btnSA0", TestGame.Find(Settings + "audioSettingBtnImage").GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void TheAgreementAndPolicyNameTheGame()
    {
        using (var game = new TestGame())
        {
            game.Start();
            OpenSettings(game);
            game.Tap(Settings + "userAgreementBtn");
            // Both texts are expected to begin with the game's name.
            Assert.StartsWith("欢乐采摘园用户协议", TestGame.Text("MainCanvas/UserAgreementUI/infoText"));
            game.Tap("MainCanvas/UserAgreementUI/closeBtns");
            Assert.False(TestGame.Find("MainCanvas/UserAgreementUI").activeSelf);
            game.Tap(Settings + "privacyPolicyBtn");
            Assert.StartsWith("欢乐采摘园隐私政策", TestGame.Text("MainCanvas/PrivacyPolicyUI/infoText"));
            game.Tap("MainCanvas/PrivacyPolicyUI/closeBtns");
            Assert.False(TestGame.Find("MainCanvas/PrivacyPolicyUI").activeSelf);
        }
    }

    [Fact]
    public void SigningOutReloadsTheGameAsAGuest()
    {
        using (var game = new TestGame())
        {
            game.Start();
            OpenSettings(game);
            game.Tap(Settings + "signoutBtn");
            // Cancel only closes the dialog, without signing out.
            game.Tap("MainCanvas/SignOutUI/cancelBtn");
            Assert.False(TestGame.Find("MainCanvas/SignOutUI").activeSelf);
            game.Tap(Settings + "signoutBtn");
            game.TakeOutput();
            game.Tap("MainCanvas/SignOutUI/okBtn");
            game.Run("wait 0.5");
            var output = game.TakeOutput();
            // Confirming reports the click, logs out on the device and reloads client/conf. After
            // half a second, neither the dialog nor the loading screen is left open.
            Assert.Contains("reportAppLog click_tuichudengluqueding", output);
            Assert.Contains("logOut: logged out", output);
            Assert.Contains("[server] client/conf", output);
            Assert.False(TestGame.Find("MainCanvas/SignOutUI").activeSelf);
            Assert.False(TestGame.Find("MainCanvas/LoadingUI").activeSelf);

            OpenSettings(game);
            // As a guest, the account buttons are hidden.
            Assert.False(TestGame.Find(Settings + "signoutBtn").activeSelf);
            Assert.False(TestGame.Find(Settings + "accountCancellationBtn").activeSelf);
        }
    }

    [Fact]
    public void AFailedSignOutOrAGuestSaysWhy()
    {
        using (var game = new TestGame())
        {
            game.SetDevice("log_out_error", "网络异常");
            game.Start();
            OpenSettings(game);
            game.Tap(Settings + "signoutBtn");
            game.Tap("MainCanvas/SignOutUI/okBtn");
            // The device error is appended to a fixed sign-out-failed prefix, and the dialog stays
            // open.
            Assert.Equal("退出游戏失败网络异常", TestGame.Text(Toast));
            Assert.True(TestGame.Find("MainCanvas/SignOutUI").activeSelf);

            game.SetDevice("login", false);
            game.Start();
            OpenSettings(game);
            // The buttons are forced visible so the guest checks in their handlers can be reached.
            TestGame.Find(Settings + "signoutBtn").SetActive(true);
            TestGame.Find(Settings + "accountCancellationBtn").SetActive(true);
            game.Tap(Settings + "signoutBtn");
            Assert.Equal("游客，不能退出登录。", TestGame.Text(Toast));
            game.Tap(Settings + "accountCancellationBtn");
            game.Tap("MainCanvas/AccountCancellationUI/accountCancellationBtn");
            Assert.Equal("游客，不能注销账号", TestGame.Text(Toast));
        }
    }

    [Fact]
    public void RemovingTheAccountWaitsForTheWeChatLogin()
    {
        using (var game = new TestGame())
        {
            game.Start();
            OpenSettings(game);
            game.Tap(Settings + "accountCancellationBtn");
            game.TakeOutput();
            // Confirming account removal calls removeAccount and then a WeChat login, with the
            // loading screen shown while it waits.
            game.Run("tap MainCanvas/AccountCancellationUI/accountCancellationBtn");
            game.Run("tap MainCanvas/AccountCancellationUI/closeBtn");
            Assert.True(TestGame.Find("MainCanvas/WXLoadingUI").activeSelf);
            var output = game.TakeOutput();
            Assert.Contains("removeAccount", output);
            Assert.Contains("loginWx", output);
        }
    }

    [Fact]
    public void ApproveModeHidesTheAccountButtons()
    {
        using (var game = new TestGame())
        {
            var conf = game.Server("client/conf");
            // is_approve 1 sets isApprove. It leaves the online envelope in the come-back-tomorrow
            // state and hides the about and sign-out buttons.
            conf["data"]["is_approve"] = 1;
            game.SetServer("client/conf", conf);
            var gameMain = game.Start();
            Assert.True(gameMain.isApprove);
            Assert.Equal("明日再来", TestGame.Text("MainCanvas/MainUIGroup/GameMenu/onlineREBtn/timerText"));
            OpenSettings(game);
            Assert.False(TestGame.Find(Settings + "aboutBtn").activeSelf);
            Assert.False(TestGame.Find(Settings + "signoutBtn").activeSelf);
        }
    }
}
