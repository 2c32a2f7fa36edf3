/*
 * Checks the shared rules that the game code relies on. These cover how EventBus handles listeners
 * joining or leaving during an emit, how DataManager parses tab-separated tables, how server
 * config and items parse, toggle groups that persist their choice, and converting timestamps to
 * local time.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on: events, tables, server config, copies, toggles, time.</summary>
public class RulesTests
{
    [Fact]
    public void ListenersMayLeaveOrJoinWhileTheirEventRuns()
    {
        var bus = EventBus.GetInstance();
        var calls = new List<string>();
        Action<object> first = null;
        // The first listener removes itself while the event runs. The second still runs in that
        // same emit, so the calls read first, second, second.
        first = o => { calls.Add("first"); bus.RemoveListener("rules-test", first); };
        bus.AddListener("rules-test", first);
        bus.AddListener("rules-test", o => calls.Add("second"));
        bus.Emit("rules-test");
        bus.Emit("rules-test");
        Assert.Equal(new[] { "first", "second", "second" }, calls);

        // The listener added during EmitOnce is gone by the next Emit, so "late" never runs.
        bus.AddListener("rules-test-once", o => bus.AddListener("rules-test-once", p => calls.Add("late")));
        bus.EmitOnce("rules-test-once");
        bus.Emit("rules-test-once");
        Assert.DoesNotContain("late", calls);
    }

    [Fact]
    public void TablesReadEitherLineEndAndAFinalNewline()
    {
        // The header row is skipped and rows are keyed by their code. A trailing newline adds no
        // empty row, and CRLF endings parse the same way.
        DataManager.LoadString("code\tkey\ttext\n1\ta\tone\n2\tb\ttwo\n", "errorData");
        Assert.Equal("two", DataManager.GetErrorData("2"));
        DataManager.LoadString("code\tkey\ttext\r\n1\ta\tone\r\n", "errorData");
        Assert.Equal("one", DataManager.GetErrorData("1"));
        Assert.Equal("text", DataManager.GetErrorData("9"));
    }

    [Fact]
    public void ServerMessagesKeepFractionsScoresAndActionParams()
    {
        // Fractional rates inside the nested JSON string survive as floats.
        var conf = new GameConfS2C { full_ad_conf = "{\"restart\":{\"rate\":0.5,\"delay\":2},\"restart_over\":{\"rate\":0.25,\"delay\":3}}" };
        Assert.Equal(0.5f, conf.GetFullAdConfRestart().rate);
        Assert.Equal(0.25f, conf.GetFullAdConfRestartOver().rate);

        var item = JsonConvert.DeserializeObject<TaskInfoS2C.InfoItem>("{\"task_id\":11,\"action_param\":{\"url\":\"a\"}}");
        Assert.Equal("a", item.GetActionParam<Dictionary<string, string>>()["url"]);

        Assert.Equal(1200, new RankAdvanceInfoS2C.Item { uid = 1, score = 1200 }.Copy().score);
    }

    [Fact]
    public void OneToggleOfAGroupStaysOnAndIsRememberedAfterARestart()
    {
        using (new TestGame())
        {
            var toggles = BuildToggles();
            toggles[2].IsOn = true;
            Assert.Equal(toggles[2], toggles[0].toggleGroup.GetIsOnToggle());
            Assert.False(toggles[0].tickImage.gameObject.activeSelf);
            Assert.False(toggles[1].IsOn);

            // After EngineLoop.Reset and a rebuild, the group restores toggle 2 from what it
            // stored and shows its tick.
            EngineLoop.Reset();
            toggles = BuildToggles();
            Assert.Equal(toggles[2], toggles[0].toggleGroup.GetIsOnToggle());
            Assert.True(toggles[2].tickImage.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Builds a group of three toggles under it and runs one frame before returning, so callers see
    /// the state after that frame.
    /// </summary>
    static MyToggle[] BuildToggles()
    {
        var group = SceneStandIn.Create<MyToggleGroup>("audioGroup", null);
        group.myToggleArray = new MyToggle[3];
        for (int i = 0; i < 3; i++)
        {
            group.myToggleArray[i] = SceneStandIn.Create<MyToggle>("toggle" + i, group.transform);
            group.myToggleArray[i].toggleGroup = group;
        }
        EngineLoop.Frame();
        return group.myToggleArray;
    }

    [Fact]
    public void SummerTimestampsTurnIntoSummerTime()
    {
        // 1751356800 is 28800 seconds past a whole day, which is 08:00 UTC. Berlin summer time
        // adds two hours, giving hour 10.
        TestGame.InZone("Europe/Berlin", () => Assert.Equal(10, Constant.TimeStampToDateTime("1751356800").Hour));
    }
}
