/*
 * Drives full game starts through TestGame against its copy of the server stubs and checks what
 * the first screen shows. Each test builds a fresh TestGame and calls Start, which resets the
 * static singletons and runs one second of frames. It then reads the printed server calls with
 * TakeOutput and widget text by hierarchy path. Server answers are changed with SetServer before
 * Start.
 */
using Newtonsoft.Json.Linq;
using Xunit;

public class StartTests
{
    const string Menu = "MainCanvas/MainUIGroup/GameMenu/";

    [Fact]
    public void StartDrawsTheMainScreenFromTheServer()
    {
        using (var game = new TestGame())
        {
            var gameMain = game.Start();

            var output = game.TakeOutput();
            // Each of these routes must have been requested during start.
            foreach (var route in new[] { "client/conf", "game/info", "task/info", "game/sell/notice" })
            {
                Assert.Contains("[server] " + route, output);
            }
            Assert.False(TestGame.Find("MainCanvas/LoadingUI").activeSelf);
            Assert.Equal("10000", TestGame.Text(Menu + "numInfo/CoinText"));
            Assert.Equal("x 8", TestGame.Text(Menu + "sunHeapBtn/sunHeapText"));
            Assert.Equal(24, gameMain.appleArray.Length);
            Assert.Equal(Fruit.GrowState.RIPE, gameMain.GetApple(1).GROW_STATE);
            Assert.Equal(Fruit.GrowState.MEDIUM, gameMain.GetApple(3).GROW_STATE);
            Assert.Equal("今日剩余<size=32>3</size>次", TestGame.Text(Menu + "goldenNutritionBtn/infoText"));
            Assert.Equal("00:59", TestGame.Text(Menu + "onlineREBtn/timerText"));
        }
    }

    [Fact]
    public void FirstStartOpensTheTutorialAndALaterStartDoesNot()
    {
        // With tutorialDone false, the constructor leaves the help step unset, so the tutorial
        // opens.
        using (var game = new TestGame(tutorialDone: false))
        {
            game.Start();
            Assert.True(TestGame.Find("MainCanvas/HowToPlayUI").activeSelf);
            Assert.Contains("[server] game/tutorial/finish", game.TakeOutput());
            game.Run("wait 5");
            game.Tap("MainCanvas/HowToPlayUI/infoGroupA0/ok1Btn");
            game.Tap("MainCanvas/HowToPlayUI/infoGroupA1/ok2Btn");

            // The second Start reuses this game's PlayerPrefs file, so the finished tutorial is
            // remembered and not reported to the server again.
            game.Start();
            Assert.False(TestGame.Find("MainCanvas/HowToPlayUI").activeSelf);
            Assert.DoesNotContain("game/tutorial/finish", game.TakeOutput());
        }
    }

    [Fact]
    public void AnErrorFromTheTreeDataShowsItsMessage()
    {
        using (var game = new TestGame())
        {
            // The game/info file is replaced with an error envelope before start, and its msg must
            // reach the toast.
            game.SetServer("game/info", new JObject { ["code"] = 500, ["msg"] = "服务器维护中" });
            game.Start();
            Assert.Equal("服务器维护中", TestGame.Text("MainCanvas/toastUIPrf(Clone)/textContent"));
        }
    }
}
