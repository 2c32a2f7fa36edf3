/*
 * Checks the money flows of the game through TestGame: selling apples in the market, withdrawing
 * cash, WeChat login for guests, the withdrawal and gold records, and daily sign-in. Each test
 * changes the canned server replies or device values and then taps through the screens by path. It
 * asserts on the toasts, the label texts and the server requests read from TakeOutput. Failure
 * cases rewrite one reply with a nonzero code and expect its msg to reach the user unchanged.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoneyTests
{
    const string Menu = "MainCanvas/MainUIGroup/GameMenu/";
    const string Market = "MainCanvas/FruitMarketUI/";
    const string Coupon = "MainCanvas/WithdrawUI/objCashCoupon/";
    const string Records = "MainCanvas/WithdrawalsRecordUI/";
    const string Toast = "MainCanvas/toastUIPrf(Clone)/textContent";

    [Fact]
    public void SellingApplesInTheMarketPaysGold()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.Tap(Menu + "marketBtn");
            Assert.Equal("2", TestGame.Text(Market + "goldenAppleNumText"));
            Assert.Equal("6", TestGame.Text(Market + "redAppleNumText"));
            // The canned data holds two golden apples. The second add tap would need a third one,
            // so it is refused with a toast, while the price stays at 200 for two apples.
            game.Tap(Market + "goldenSellApplePanel/addBtn");
            game.Tap(Market + "goldenSellApplePanel/addBtn");
            Assert.Equal("当前金苹果不足3个！", TestGame.Text(Toast));
            Assert.Equal("可获得<color=#ff4343><size=54>200</size></color>", TestGame.Text(Market + "goldenSellApplePanel/priceText"));
            game.TakeOutput();

            game.Tap(Market + "goldenAppleSellBtn");
            var output = game.TakeOutput();
            // The sale sends the count and mode, and then reloads the market info.
            Assert.Contains("[server] game/market/sell {\"count\":2,\"mode\":\"golden\"}", output);
            Assert.Contains("[server] game/market/info", output);
            Assert.Equal("+200", TestGame.Text("MainCanvas/ReceiveCompleteUI/dlg/objReceiveInfo/receiveItem0/textNum"));
            // The coin balance goes from 10000 to 10200 after the 200-coin sale.
            Assert.Equal("10200", TestGame.Text(Menu + "numInfo/CoinText"));
            // The reward dialog closes by itself within six seconds.
            game.Run("wait 6");
            Assert.False(TestGame.Find("MainCanvas/ReceiveCompleteUI").activeSelf);
        }
    }

    [Fact]
    public void TheMarketRefusesWhatCannotBeSold()
    {
        using (var game = new TestGame())
        {
            var info = game.Server("game/market/info");
            // items[0] is set to own none, so the golden sell tap below is refused on the client
            // before any request is made.
            info["data"]["items"][0]["owned"] = 0;
            game.SetServer("game/market/info", info);
            game.SetServer("game/market/sell", new JObject { ["code"] = 3, ["msg"] = "今日已休市" });
            game.Start();
            game.Tap(Menu + "marketBtn");
            game.Tap(Market + "redSellApplePanel/subBtn");
            // After one subtract tap, the red sell count reads 1. That count is what the refused
            // sale uses.
            Assert.Equal("1", TestGame.Text(Market + "redSellApplePanel/sellNumText"));
            game.Tap(Market + "goldenAppleSellBtn");
            Assert.Equal("苹果不足", TestGame.Text(Toast));
            game.Tap(Market + "redAppleSellBtn");
            Assert.Equal("今日已休市", TestGame.Text(Toast));
            // A server refusal shows its msg under a trade-failed title.
            Assert.Equal("交易失败", TestGame.Text("MainCanvas/toastUIPrf(Clone)/textTitle"));
        }
    }

    [Fact]
    public void WithdrawingCashChecksTheAmountAndRefreshesTheMainScreen()
    {
        using (var game = new TestGame())
        {
            // A 3×2 PNG is written next to the device file, and its file URI becomes the avatar. A
            // sprite texture width of 3 then proves that the avatar was loaded from that URI.
            var avatar = new Texture2D(3, 2);
            var file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(game.DeviceFile), "avatar.png");
            System.IO.File.WriteAllBytes(file, avatar.EncodeToPNG());
            game.SetDevice("avatar", new System.Uri(file).AbsoluteUri);
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            Assert.Equal("果园主人", TestGame.Text(Coupon + "objUserInfoPad/textUserName"));
            // At 10000 gold per yuan, the 10000-gold balance shows as 1.00 yuan.
            Assert.Equal("10000金币", TestGame.Text(Coupon + "objUserInfoPad/textGold"));
            Assert.Equal("1.00元", TestGame.Text(Coupon + "objUserInfoPad/textMoney"));
            Assert.Equal("10000金币=1元", TestGame.Text(Coupon + "objUserInfoPad/textMoneyDesc"));
            Assert.Equal(3, TestGame.Find(Coupon + "objUserInfoPad/imgAvatar").GetComponent<Image>().sprite.texture.width);
            Assert.Equal("5元", TestGame.Text(Coupon + "objCashPad/normalCashListObj/cashItem2/textMoney"));
            // The 5-yuan item fails on gold, while cashItem3 fails on coupons, so each check gets
            // its own toast.
            game.Tap(Coupon + "objCashPad/normalCashListObj/cashItem2/btnCash");
            Assert.Equal("金币不足", TestGame.Text(Toast));
            game.Tap(Coupon + "objCashPad/normalCashListObj/cashItem3/btnCash");
            Assert.Equal("优惠券不足", TestGame.Text(Toast));
            game.TakeOutput();

            game.Tap(Coupon + "btnCash");
            var output = game.TakeOutput();
            // A successful withdrawal sends id 1 to pay/start and then refreshes game/info so that
            // the main screen updates.
            Assert.Contains("[server] pay/start {\"id\":1}", output);
            Assert.Contains("[server] game/info", output);
            Assert.Equal("提现成功", TestGame.Text(Toast));
        }
    }

    [Fact]
    public void ARefusedWithdrawalShowsWhy()
    {
        using (var game = new TestGame())
        {
            game.SetServer("pay/start", new JObject { ["code"] = 4, ["msg"] = "今日提现次数已用完" });
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            game.Tap(Coupon + "btnCash");
            Assert.Equal("今日提现次数已用完", TestGame.Text(Toast));
        }
    }

    [Fact]
    public void AGuestLogsInWithWeChatBeforeWithdrawing()
    {
        using (var game = new TestGame())
        {
            // As a guest, the login button is shown, and tapping withdraw first starts a WeChat
            // login behind a loading screen.
            game.SetDevice("login", false);
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            Assert.True(TestGame.Find(Coupon + "objUserInfoPad/btnLoginWx").activeSelf);
            game.TakeOutput();
            game.Run("tap " + Coupon + "btnCash");
            Assert.True(TestGame.Find("MainCanvas/WXLoadingUI").activeSelf);
            Assert.Contains("loginWx: logged in", game.TakeOutput());
            // A tenth of a second later the loading screen is gone, and the user info reflects the
            // logged-in account.
            game.Run("wait 0.1");
            Assert.False(TestGame.Find("MainCanvas/WXLoadingUI").activeSelf);
            Assert.Equal("果园主人", TestGame.Text(Coupon + "objUserInfoPad/textUserName"));
            Assert.False(TestGame.Find(Coupon + "objUserInfoPad/btnLoginWx").activeSelf);
        }
    }

    [Fact]
    public void AFailedWeChatLoginClosesTheWaitAndSaysSo()
    {
        using (var game = new TestGame())
        {
            game.SetDevice("login", false);
            // A WeChat login error closes the loading screen and shows a login-failed toast.
            game.SetDevice("login_wx_error", "用户取消");
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            game.Tap(Coupon + "btnCash");
            Assert.False(TestGame.Find("MainCanvas/WXLoadingUI").activeSelf);
            Assert.Equal("登录失败", TestGame.Text(Toast));
        }
    }

    [Fact]
    public void RecordsShowEachTabAndLoadTheNextPage()
    {
        using (var game = new TestGame())
        {
            var history = game.Server("pay/history");
            // The first record's timestamp is pinned, and the Berlin zone is set around the tap
            // that builds the rows. This keeps the expected time text independent of the host's
            // zone.
            history["data"][0]["time"] = 1751356800;
            game.SetServer("pay/history", history);
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            TestGame.InZone("Europe/Berlin", () => game.Tap(Coupon + "cashRecordBtn"));
            var rows = TestGame.Find(Records + "withdrawPanel/scrollView/content").GetComponentsInChildren<WithdrawRecordItem>();
            Assert.Equal(3, rows.Length);
            Assert.Equal("07/01 10:00:00", rows[0].textRecordTime.text);
            Assert.Equal("0.30元", rows[0].textRecordNum.text);
            // Amount and status colors come from the row's own colorGreenText and colorRedText
            // fields.
            Assert.Equal(rows[0].colorGreenText, rows[0].textRecordNum.color);
            Assert.Equal(rows[2].colorRedText, rows[2].textRecordStatus.color);

            game.Tap(Records + "goldBtn");
            var gold = TestGame.Find(Records + "goldPanel/scrollView/content");
            Assert.Equal("+100", gold.GetComponentsInChildren<WithdrawRecordItem>()[1].textRewardGold.text);
            game.TakeOutput();
            // Dragging the gold list requests page 2, and the new rows are appended, bringing the
            // total to four.
            game.Run("drag " + Records + "goldPanel/scrollView");
            game.Run("wait 0.1");
            Assert.Contains("[server] game/gold/history {\"page\":2}", game.TakeOutput());
            Assert.Equal(4, gold.GetComponentsInChildren<WithdrawRecordItem>().Length);
        }
    }

    [Fact]
    public void RecordsGoToTheTabThatAskedAndSayWhenThereAreNone()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            // Switching tabs quickly still leaves the withdraw tab holding its own rows in server
            // order.
            game.Run("tap " + Coupon + "cashRecordBtn");
            game.Run("tap " + Records + "goldBtn");
            game.Run("tap " + Records + "withdrawBtn");
            game.Run("wait 0.1");
            var rows = TestGame.Find(Records + "withdrawPanel/scrollView/content").GetComponentsInChildren<WithdrawRecordItem>();
            Assert.Equal(new[] { "0.30元", "1.00元", "5.00元" }, System.Array.ConvertAll(rows, r => r.textRecordNum.text));

            game.Tap(Records + "btnClose");
            // An empty gold history leaves the withdraw tab at three rows but shows the no-record
            // text on the gold tab.
            game.SetServer("game/gold/history", new JObject { ["code"] = 0, ["msg"] = "", ["data"] = new JArray() });
            game.Tap(Coupon + "cashRecordBtn");
            Assert.Equal(3, TestGame.Find(Records + "withdrawPanel/scrollView/content").GetComponentsInChildren<WithdrawRecordItem>().Length);
            game.Tap(Records + "goldBtn");
            Assert.True(TestGame.Find(Records + "textNoRecord").activeSelf);
        }
    }

    [Fact]
    public void SigningInWatchesAnAdAndShowsTheReward()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.Tap(Menu + "dailySignInBtn");
            // The canned sign-in info asks for one ad, marks day 3 as today and shows day 1 as
            // already signed.
            Assert.Equal("观看<color=#ffe571>1</color>次广告即可完成今日签到", TestGame.Text("MainCanvas/DailySignInUI/infoText"));
            Assert.True(TestGame.Find("MainCanvas/DailySignInUI/signInItemGroup/signInItem3/todayImage").activeSelf);
            Assert.True(TestGame.Find("MainCanvas/DailySignInUI/signInItemGroup/signInItem1/signInImage").activeSelf);
            game.TakeOutput();

            game.Tap("MainCanvas/DailySignInUI/signInBtn");
            var output = game.TakeOutput();
            Assert.Contains("showReward", output);
            // The save request carries the day, the remaining ad count of zero and the ecpm from
            // the ad.
            Assert.Contains("[server] game/sign/save {\"day\":3,\"remainder_adCount\":0,\"ecpm\":35.5", output);
            Assert.Equal("+2", TestGame.Text("MainCanvas/ReceiveCompleteUI/dlg/objReceiveInfo/receiveItem0/textNum"));
            game.Run("tap MainCanvas/ReceiveCompleteUI/okBtn");
            // OK is tapped twice, and exactly one showPopEcpmTask must follow, so an extra tap
            // does not repeat the popup.
            game.Run("tap MainCanvas/ReceiveCompleteUI/okBtn");
            game.Run("wait 1");
            Assert.Single(game.TakeOutput().Split('\n'), l => l.Contains("showPopEcpmTask"));
            Assert.Equal("今日已签到", TestGame.Text("MainCanvas/DailySignInUI/infoText"));
            Assert.True(TestGame.Find("MainCanvas/DailySignInUI/signInItemGroup/signInItem3/signInImage").activeSelf);
        }
    }

    [Fact]
    public void SigningInAsksForMoreAdsOrOpensOnTheFirstDayWithNoneLeft()
    {
        using (var game = new TestGame())
        {
            var save = game.Server("game/sign/save");
            // The save reply still asks for one more ad, so the reward dialog stays closed and a
            // toast asks for another video.
            save["data"]["remainder_ad_count"] = 1;
            game.SetServer("game/sign/save", save);
            var info = game.Server("game/sign/info");
            // With no ads left and every day unsigned, the list starts at day 1.
            info["data"]["remainder_ad_count"] = 0;
            foreach (var item in info["data"]["sign_list"])
            {
                item["status"] = false;
            }
            game.SetServer("game/sign/info", info);
            game.Start();
            game.Tap(Menu + "dailySignInBtn");
            Assert.Equal("第1天", TestGame.Text("MainCanvas/DailySignInUI/signInItemGroup/signInItem1/dateText"));
            game.Tap("MainCanvas/DailySignInUI/signInBtn");
            Assert.Equal("再观看1个视频即可完成签到", TestGame.Text(Toast));
            Assert.False(TestGame.Find("MainCanvas/ReceiveCompleteUI").activeSelf);
        }
    }
}
