using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the README's start command does, on a copy of stubs/server and stubs/device.json
/// that a test may change, with its own PlayerPrefs file.
/// </summary>
public sealed class TestGame : IDisposable
{
    static readonly string Repo = FindRepo();
    readonly string _dir = Path.Combine(Path.GetTempPath(), "hlczy-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter _out = new StringWriter();
    readonly TextWriter _console = Console.Out;

    public string ServerDir => Path.Combine(_dir, "server");
    public string DeviceFile => Path.Combine(_dir, "device.json");

    public TestGame(bool tutorialDone = true)
    {
        CopyDir(Path.Combine(Repo, "stubs", "server"), ServerDir);
        File.Copy(Path.Combine(Repo, "stubs", "device.json"), DeviceFile);
        PlayerPrefs.FilePath = Path.Combine(_dir, "playerprefs.json");
        if (tutorialDone)
        {
            PlayerPrefs.SetInt("helpStepNum", (int)HelpUI.HelpState.HelpOver);
        }
        Console.SetOut(_out);
        Debug.Out = TextWriter.Null;
    }

    static string FindRepo()
    {
        var dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs", "server")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    static void CopyDir(string from, string to)
    {
        foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
    }

    /// <summary>The server file of a route, to read or change before the request.</summary>
    public JObject Server(string route) => JObject.Parse(File.ReadAllText(Path.Combine(ServerDir, route + ".json")));

    public void SetServer(string route, JObject envelope)
    {
        var file = Path.Combine(ServerDir, route + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, envelope.ToString());
    }

    public void SetDevice(string key, JToken value)
    {
        var device = JObject.Parse(File.ReadAllText(DeviceFile));
        device[key] = value;
        File.WriteAllText(DeviceFile, device.ToString());
    }

    /// <summary>Starts the game and lets the start's requests be answered.</summary>
    public GameMain Start(float seconds = 1)
    {
        // A new start is a new process: the game's static singletons start empty.
        foreach (var type in new[] { typeof(EventBus), typeof(CashDataManager), typeof(WithdrawalsRecordDataManager) })
        {
            type.GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        }
        var gameMain = Program.Start(ServerDir, DeviceFile);
        EngineLoop.Run(seconds);
        return gameMain;
    }

    public string Run(string command) => Program.Run(command);

    /// <summary>Taps, then runs a few frames so the device's and server's answers arrive.</summary>
    public string Tap(string path)
    {
        var output = Program.Run("tap " + path);
        EngineLoop.Run(0.1f);
        return output;
    }

    /// <summary>What the device and server stand-ins printed since the last call.</summary>
    public string TakeOutput()
    {
        var s = _out.ToString();
        _out.GetStringBuilder().Clear();
        return s;
    }

    /// <summary>Runs the action with the process's local time zone set to the named one.</summary>
    public static void InZone(string zone, Action action)
    {
        var old = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", old);
            TimeZoneInfo.ClearCachedData();
        }
    }

    public static GameObject Find(string path) => EngineLoop.FindPath(path);

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;

    public void Dispose()
    {
        Console.SetOut(_console);
        EngineLoop.Reset();
        Directory.Delete(_dir, true);
    }
}
