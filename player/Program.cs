using System;
using System.IO;
using System.Linq;
using System.Text;
using AndroidSide;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the Android side's stand-in, builds the scene and runs the frame loop
/// with a typed-command console in place of screen and touch.
/// Usage: Player [--server DIR] [--device FILE] [--prefs FILE]
/// </summary>
public static class Program
{
    /// <summary>
    /// Reads one command per line until end of input or "quit". Blank lines are skipped, and each
    /// command is echoed before its output.
    /// </summary>
    public static int Main(string[] args)
    {
        // UTF-8 so non-ASCII text from the game's labels prints intact.
        Console.OutputEncoding = Encoding.UTF8;
        string server = Option(args, "--server", "stubs/server");
        string device = Option(args, "--device", "stubs/device.json");
        // Without --prefs, the prefs file keeps whatever path PlayerPrefs already had.
        PlayerPrefs.FilePath = Option(args, "--prefs", PlayerPrefs.FilePath);
        Start(server, device);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                break;
            }
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                Console.Write(Run(line));
            }
        }
        return 0;
    }

    static string Option(string[] args, string name, string fallback)
    {
        int i = Array.IndexOf(args, name);
        // A flag given as the last argument has no value, so the fallback is used: "Player
        // --server" keeps "stubs/server".
        return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
    }

    /// <summary>Starts the game as the phone would: the Android side, the scene, the first frame.</summary>
    public static GameMain Start(string serverFolder, string deviceFile)
    {
        EngineLoop.Reset();
        new UnityBridge(new GameServer(serverFolder), DeviceSettings.Load(deviceFile)).Register();
        var gameMain = SceneBuilder.Build();
        EngineLoop.Frame();
        return gameMain;
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Splits off the command word only, so "send GameMain ReloadGame" gives "send" and
        // "GameMain ReloadGame".
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        var output = new StringBuilder();
        switch (parts[0])
        {
            case "tap":
                EngineLoop.Frame(() => output.AppendLine(Tap(rest)));
                break;
            case "drag":
                EngineLoop.Frame(() => output.AppendLine(Drag(rest)));
                break;
            case "wait":
                EngineLoop.Run(float.Parse(rest));
                break;
            case "show":
                // A frame runs before printing, so every command advances at least one frame.
                EngineLoop.Frame();
                Show(rest, output);
                break;
            case "send":
                EngineLoop.Frame(() => Send(rest, output));
                break;
            default:
                output.AppendLine("commands: tap PATH | drag PATH | wait SECONDS | show [PATH] | send OBJECT METHOD [ARG] | quit");
                // Unknown commands still advance one frame.
                EngineLoop.Frame();
                break;
        }
        return output.ToString();
    }

    static void Send(string rest, StringBuilder output)
    {
        // At most three parts, so the argument may contain spaces. With no argument, the method
        // gets null.
        var sendParts = rest.Split(new[] { ' ' }, 3);
        // GameObject.Find returns active objects only, hence the message.
        var target = GameObject.Find(sendParts[0]);
        if (target == null)
        {
            output.AppendLine("no active object named " + sendParts[0]);
            return;
        }
        target.SendMessage(sendParts[1], sendParts.Length > 2 ? sendParts[2] : null);
    }

    /// <summary>Drags the scroll view at PATH to its bottom and lets go.</summary>
    static string Drag(string path)
    {
        var target = EngineLoop.FindPath(path);
        var scrollRect = target == null ? null : target.GetComponent<ScrollRect>();
        if (scrollRect == null || !target.activeInHierarchy)
        {
            return "no active scroll view at " + path;
        }
        // 0 is the bottom in Unity's vertical normalized position. The end-drag event then lets
        // the view react as if the finger lifted.
        scrollRect.verticalNormalizedPosition = 0;
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.endDragHandler);
        return "dragged " + path;
    }

    /// <summary>
    /// Checks run in the order a touch would fail: missing, inactive, disabled button,
    /// non-interactable button, no click handler. Each check returns its own reason.
    /// </summary>
    static string Tap(string path)
    {
        var target = EngineLoop.FindPath(path);
        if (target == null)
        {
            return "nothing at " + path;
        }
        if (!target.activeInHierarchy)
        {
            return "not active: " + path;
        }
        var button = target.GetComponent<Button>();
        if (button != null)
        {
            if (!button.enabled)
            {
                return "button is disabled: " + path;
            }
            if (!button.interactable)
            {
                return "button is not interactable: " + path;
            }
        }
        // A Button is itself a click handler, so any tappable Button passes this check.
        var handlers = target.GetComponents<IPointerClickHandler>();
        if (handlers.Length == 0)
        {
            return "nothing to tap at " + path;
        }
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        return "tapped " + path;
    }

    static void Show(string path, StringBuilder output)
    {
        // With no path, every root except the "Prefabs" holder is listed. A path gives a single
        // root, which is null when nothing matches.
        var roots = path == "" ? EngineLoop.Roots.Where(r => r.name != "Prefabs").ToArray() : new[] { EngineLoop.FindPath(path) };
        if (roots[0] == null)
        {
            output.AppendLine("nothing at " + path);
            return;
        }
        var tappable = new StringBuilder();
        foreach (var root in roots)
        {
            if (root.activeInHierarchy)
            {
                Describe(root.transform, 0, output, tappable);
            }
            else if (path != "")
            {
                output.AppendLine("not active: " + path);
            }
        }
        output.AppendLine("tappable:");
        output.Append(tappable);
    }

    static void Describe(Transform t, int depth, StringBuilder output, StringBuilder tappable)
    {
        // Two spaces of indent per level of depth.
        var line = new StringBuilder(new string(' ', depth * 2) + t.name);
        foreach (var c in t.GetComponents<Component>())
        {
            switch (c)
            {
                case Text text:
                    line.Append($" \"{text.text}\"");
                    break;
                case Image image when image.sprite != null:
                    line.Append($" [{image.sprite.name}{(image.fillAmount < 1 ? $" fill {image.fillAmount:F2}" : "")}]");
                    break;
                case Slider slider:
                    line.Append($" [{slider.value:F2}]");
                    break;
                case Fruit fruit:
                    line.Append($" ({fruit.GROW_STATE})");
                    break;
                // This case must stay above the IPointerClickHandler case. A Button matches both
                // and the first matching case wins, so disabled or non-interactable buttons stay
                // out of the tappable list.
                case Button button when !button.enabled || !button.interactable:
                    break;
                case IPointerClickHandler _:
                    // An object is listed once for each click handler component it has.
                    tappable.AppendLine("  " + t.GetPath());
                    break;
            }
        }
        output.AppendLine(line.ToString());
        foreach (Transform child in t)
        {
            // Children switched off themselves are left out, together with their whole subtree.
            if (child.gameObject.activeSelf)
            {
                Describe(child, depth + 1, output, tappable);
            }
        }
    }
}
