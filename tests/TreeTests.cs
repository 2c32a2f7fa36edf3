/*
 * Exercises the tree screen end to end: harvesting apples, collecting sunshine, pouring growth
 * fluid and the how-to-play guide. Each test starts a TestGame, taps widgets by hierarchy path and
 * lets short runs of frames deliver the device's and server's answers. It then checks the printed
 * requests, panel visibility, widget text and apple states read back from GameMain. Server answers
 * are shaped per test by editing a route's JSON through Server and SetServer before Start.
 * TakeOutput is called just before an action, so only that action's output is asserted.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class TreeTests
{
    const string Menu = "MainCanvas/MainUIGroup/GameMenu/";
    const string Tree = Menu + "gameView/treeBg/";

    [Fact]
    public void HarvestingARipeAppleSendsItsIndexAndRedrawsTheTree()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();
            // Tapping this apple must leave the collect panel closed; only the apple tapped next
            // opens it.
            game.Tap(Tree + "Apple map id 3");
            Assert.False(TestGame.Find("MainCanvas/AppleCollectUI").activeSelf);

            game.Tap(Tree + "Apple map id 2");
            Assert.Equal("appleIconSA1", TestGame.Find("MainCanvas/AppleCollectUI/appleIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Clears the start and tap output, so the following asserts see only the reward tap's
            // requests.
            game.TakeOutput();
            game.Tap("MainCanvas/AppleCollectUI/rewardBtn");
            var output = game.TakeOutput();
            // The request carries index 0 although the tapped object is named id 2, so object
            // names do not match server indices.
            Assert.Contains("[server] game/fruit/gain {\"index\":0,\"mode\":\"red\"}", output);
            Assert.Contains("hideFlowAd apple_collect", output);
            Assert.Contains("showInster {\"pos\":\"apple_collect_reward\"", output);
            Assert.False(TestGame.Find("MainCanvas/AppleCollectUI").activeSelf);
            // Apple 1, RIPE at start, is SMALL again after the gain.
            Assert.Equal(Fruit.GrowState.SMALL, gameMain.GetApple(1).GROW_STATE);
            Assert.Equal(7, gameMain.GetGameData().GetFruitNum(Apple.AppleType.red));
        }
    }

    [Fact]
    public void ARefusedHarvestKeepsThePanelAndShowsTheMessage()
    {
        using (var game = new TestGame())
        {
            // A code of 1 makes the harvest fail: the panel stays open and the msg appears in a
            // toast until closeBtn is tapped.
            game.SetServer("game/fruit/gain", new JObject { ["code"] = 1, ["msg"] = "苹果还没熟" });
            game.Start();
            game.Tap(Tree + "Apple map id 2");
            game.Tap("MainCanvas/AppleCollectUI/rewardBtn");
            Assert.True(TestGame.Find("MainCanvas/AppleCollectUI").activeSelf);
            Assert.Equal("苹果还没熟", TestGame.Text("MainCanvas/toastUIPrf(Clone)/textContent"));
            game.Tap("MainCanvas/AppleCollectUI/closeBtn");
            Assert.False(TestGame.Find("MainCanvas/AppleCollectUI").activeSelf);
        }
    }

    [Fact]
    public void CollectingTheSunshineHeapWithAnAdGrowsTheApples()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();
            game.Tap(Menu + "sunHeapBtn");
            Assert.Equal("x 8", TestGame.Text("MainCanvas/SunCollectUI/textCollectNum"));
            // Right after opening, the close button is hidden; three seconds later the free reward
            // button is shown.
            Assert.False(TestGame.Find("MainCanvas/SunCollectUI/btnClose").activeSelf);
            game.Run("wait 3");
            Assert.True(TestGame.Find("MainCanvas/SunCollectUI/btnRewardFree").activeSelf);
            game.TakeOutput();

            game.Tap("MainCanvas/SunCollectUI/btnRewardAd");
            var output = game.TakeOutput();
            Assert.Contains("showReward", output);
            // Contains matches a prefix of the logged request, so fields after ecpm are not
            // checked.
            Assert.Contains("[server] game/sun/collect {\"pos\":\"sun_collect\",\"index\":0,\"ad_type\":\"video\",\"ecpm\":35.5", output);
            Assert.Equal("2倍领取使用", TestGame.Text("MainCanvas/SunCollectCompleteUI/textTitle"));
            // Six seconds of frames let the growth finish before apple 0 and the completion panel
            // are checked.
            game.Run("wait 6");
            Assert.Equal(Fruit.GrowState.MEDIUM, gameMain.GetApple(0).GROW_STATE);
            Assert.Contains("全部金苹果提升了<size=50><color=#ff4343>10%", TestGame.Text("MainCanvas/NutritionCompleteUI/infoText"));
            game.Tap("MainCanvas/NutritionCompleteUI/okBtn");
            Assert.Contains("showPopEcpmTask", game.TakeOutput());
            Assert.False(TestGame.Find(Menu + "sunHeapBtn").activeSelf);
        }
    }

    [Fact]
    public void ASingleSunlightIsGainedFreeUnderItsOwnPosition()
    {
        using (var game = new TestGame())
        {
            var info = game.Server("game/info");
            // With sun_fall set to [0, 5], the free gain goes out as sun_gain with index 1, not as
            // the heap's sun_collect with index 0.
            info["data"]["sun_fall"] = new JArray(0, 5);
            game.SetServer("game/info", info);
            game.Start();
            game.Tap(Menu + "sunHeapBtn");
            game.Run("wait 3");
            game.TakeOutput();
            game.Tap("MainCanvas/SunCollectUI/btnRewardFree");
            Assert.Contains("[server] game/sun/gain {\"pos\":\"sun_gain\",\"index\":1,\"ad_type\":\"ordinary\"", game.TakeOutput());
        }
    }

    [Fact]
    public void GrowthFluidPoursOverTheUnripeApplesOfItsType()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();
            game.Tap(Menu + "goldenNutritionBtn");
            // The after text is five points above the before text: 55.6% becomes 60.6%.
            Assert.Equal("今日提升剩余3次", TestGame.Text("MainCanvas/NutritionUI/timesText"));
            Assert.Equal("55.6%", TestGame.Text("MainCanvas/NutritionUI/beforeProgressText"));
            Assert.Equal("60.6%", TestGame.Text("MainCanvas/NutritionUI/afterProgressText"));
            game.TakeOutput();

            game.Tap("MainCanvas/NutritionUI/normalUpBtn");
            Assert.Contains("[server] game/growthfluid {\"pos\":\"growth_fluid_golden\",\"mode\":\"golden\",\"ad_type\":\"normal\"", game.TakeOutput());
            Assert.False(TestGame.Find("MainCanvas/NutritionUI").activeSelf);
            // IsNutritionSuccess stays true while the pour plays and is cleared once the
            // completion panel is dismissed.
            Assert.True(gameMain.IsNutritionSuccess);
            Assert.True(TestGame.Find("AudioCtrl").GetComponent<AudioSource>().isPlaying);
            game.Run("wait 8");
            Assert.Equal("全部金苹果提升了<size=50><color=#ff4343>25%</color></size>", TestGame.Text("MainCanvas/NutritionCompleteUI/infoText"));
            game.Tap("MainCanvas/NutritionCompleteUI/okBtn");
            Assert.Contains("showPopEcpmTask", game.TakeOutput());
            // The daily count drops from the 3 seen at start to 2.
            Assert.Equal("今日剩余<size=32>2</size>次", TestGame.Text(Menu + "goldenNutritionBtn/infoText"));
            Assert.False(gameMain.IsNutritionSuccess);

            // With audio closed through the SentManager message, a second pour must leave the
            // audio source silent.
            game.Run("send SentManager CloseAudio");
            game.Tap(Menu + "goldenNutritionBtn");
            game.Tap("MainCanvas/NutritionUI/normalUpBtn");
            Assert.False(TestGame.Find("AudioCtrl").GetComponent<AudioSource>().isPlaying);
        }
    }

    [Fact]
    public void GrowthFluidButtonsFollowTheirCountsAndTheRipeApples()
    {
        using (var game = new TestGame())
        {
            var info = game.Server("game/info");
            // Setting all eight progress values of the first tree_fruit entry to 1.0 makes the
            // golden button show a toast instead of opening the panel.
            info["data"]["tree_fruit"][0]["progress"] = new JArray(Enumerable.Repeat(1.0, 8));
            // A count of 0 for the second fluid entry marks the red button as used up and not
            // interactable.
            info["data"]["growth_fluid"][1]["count"] = 0;
            game.SetServer("game/info", info);
            game.Start();

            game.Tap(Menu + "goldenNutritionBtn");
            Assert.Equal("金苹果全部成熟,请及时收获", TestGame.Text("MainCanvas/toastUIPrf(Clone)/textContent"));
            Assert.False(TestGame.Find("MainCanvas/NutritionUI").activeSelf);
            Assert.Equal("今日已用完", TestGame.Text(Menu + "redNutritionBtn/infoText"));
            Assert.Contains("not interactable", game.Tap(Menu + "redNutritionBtn"));

            // The same JObject is edited and written again; the second Start rereads it with the
            // singletons reset.
            info["data"]["growth_fluid"][1]["count"] = 2;
            info["data"]["growth_fluid"][1]["left_second"] = 65;
            game.SetServer("game/info", info);
            game.Start();
            // Start runs one second of frames, so 65 seconds counts down to 64 and shows 01:04.
            // Waiting 65 more ends the countdown and hides the timer.
            Assert.Equal("01:04", TestGame.Text(Menu + "redNutritionBtn/timerText"));
            game.Run("wait 65");
            Assert.False(TestGame.Find(Menu + "redNutritionBtn/timerText").activeSelf);
            game.Tap(Menu + "redNutritionBtn");
            Assert.True(TestGame.Find("MainCanvas/NutritionUI").activeSelf);

            // A refresh that finds the fluid ready ends a countdown still running.
            info["data"]["growth_fluid"][1]["left_second"] = 30;
            game.SetServer("game/info", info);
            // The first refresh, with 30 seconds left, starts a countdown; the wait lets it tick
            // before the second refresh reports 0.
            game.Run("send SentManager RefreshUI");
            game.Run("wait 0.1");
            info["data"]["growth_fluid"][1]["left_second"] = 0;
            game.SetServer("game/info", info);
            game.Run("send SentManager RefreshUI");
            game.Run("wait 1");
            Assert.True(TestGame.Find(Menu + "redNutritionBtn").GetComponent<UnityEngine.UI.Button>().enabled);
            // The button must be enabled again and the stored left_second replaced by 0.
            Assert.Equal(0, GameMain.Instance.GetGameData().GetGrowthFluidData(Apple.AppleType.red).left_second);
        }
    }

    [Fact]
    public void TheTutorialPointsAtAnAppleAndWaitsBeforeEachPage()
    {
        using (var game = new TestGame(tutorialDone: false))
        {
            var gameMain = game.Start();
            // The guide arrow is placed at apple 21's position.
            Assert.Equal(gameMain.GetApple(21).transform.position, TestGame.Find("MainCanvas/HowToPlayUI/appleArrow").transform.position);
            game.Run("wait 4");
            // One second of start plus four of waiting is too early for the first page's button;
            // one more second shows it.
            Assert.Contains("not active", game.Tap("MainCanvas/HowToPlayUI/infoGroupA0/ok1Btn"));
            game.Run("wait 1");
            game.Tap("MainCanvas/HowToPlayUI/infoGroupA0/ok1Btn");
            game.Tap("MainCanvas/HowToPlayUI/infoGroupA1/ok2Btn");
            Assert.False(TestGame.Find("MainCanvas/HowToPlayUI").activeSelf);
            Assert.False(TestGame.Find("MainCanvas/HowToPlayUI/GuideMask").activeSelf);
            Assert.Equal(HelpUI.HelpState.HelpOver, HelpUI.StepNum);
        }
    }

    [Fact]
    public void HowToPlayFromSettingsClosesThePanelsBehindIt()
    {
        using (var game = new TestGame())
        {
            game.Start();
            game.Tap(Menu + "withdrawBtn");
            game.Tap("MainCanvas/WithdrawUI/btnSettings");
            game.Tap("MainCanvas/SettingUI/aboutBtn");
            // Entered from settings, the guide runs without nextTimeGroup, and finishing it leaves
            // the step anywhere but HelpStep1.
            Assert.False(TestGame.Find("MainCanvas/WithdrawUI").activeSelf);
            Assert.False(TestGame.Find("MainCanvas/SettingUI").activeSelf);
            Assert.False(TestGame.Find("MainCanvas/HowToPlayUI/nextTimeGroup").activeSelf);
            game.Tap("MainCanvas/HowToPlayUI/infoGroupA0/ok1Btn");
            game.Tap("MainCanvas/HowToPlayUI/infoGroupA1/ok2Btn");
            Assert.False(TestGame.Find("MainCanvas/HowToPlayUI").activeSelf);
            Assert.NotEqual(HelpUI.HelpState.HelpStep1, HelpUI.StepNum);
        }
    }
}
