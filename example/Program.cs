// The Unity player's part: registers each scene's root objects (Scenes.txt), starts the game server
// stand-in unless GAME_SERVER_URL is set, loads TitleScene, runs frames and reads the player's
// commands from standard input: wait <s>, tap <object> <Method> [arg], input <object> <text>,
// key <KeyCode>, dump [object], scene <name> [<root> {values}] (opens a scene as the editor does, with the
// inspector values given), quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

public static class ExampleHost
{
    /// <summary>
    /// Set only when GAME_SERVER_URL was empty at start and null otherwise, which is why Stop
    /// checks it before stopping.
    /// </summary>
    public static GameServer.Server _Server;

    public static void Start()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            // GAME_DATA_DIR, when set, replaces the GameData folder beside the program; the server
            // is given its Server subfolder.
            string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(dataDir))
                dataDir = Path.Combine(AppContext.BaseDirectory, "GameData");
            _Server = GameServer.Server.Start(0, Path.Combine(dataDir, "Server"));
            // Written after the server starts, so code in this process that reads GAME_SERVER_URL
            // later gets the local server's address.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", _Server.Url);
        }
        // Boot comes first, then the scene sections are registered, and only then is TitleScene
        // loaded.
        UnityHost.Boot();
        RegisterScenes(Path.Combine(AppContext.BaseDirectory, "Scenes.txt"));
        UnityHost.LoadScene("TitleScene");
        // One frame runs before Main reads the first command.
        UnityHost.Frame();
    }

    /// <summary>
    /// A "[Name]" line opens a section, and each later trimmed line that is neither empty nor a //
    /// comment joins it. For example, "[TitleScene]", "Root", "" registers TitleScene with
    /// ["Root"]. Lines before the first header are collected and then discarded.
    /// </summary>
    public static void RegisterScenes(string file)
    {
        string scene = null;
        List<string> lines = new List<string>();
        foreach (string raw in File.ReadAllLines(file))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                // The section that just ended is registered before its list is replaced.
                if (scene != null)
                    UnityHost.RegisterScene(scene, lines);
                scene = line.Substring(1, line.Length - 2);
                lines = new List<string>();
            }
            else if (line.Length > 0 && !line.StartsWith("//"))
                lines.Add(line);
        }
        // The last section has no header after it, so it is registered here.
        if (scene != null)
            UnityHost.RegisterScene(scene, lines);
    }

    // One command of the player; false when the run is over.
    public static bool Run(string command)
    {
        // The split makes at most three words, so the third keeps its inner spaces: "tap Button
        // OnClick 5" gives tap, Button, "OnClick 5".
        string[] words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "wait":
                // The seconds are parsed with the invariant culture, so "0.5" works on any
                // machine; a missing number throws, and Main reports it.
                UnityHost.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // "OnClick 5" becomes Tap(object, "OnClick", "5"), and a bare "OnClick" passes
                // null as the argument.
                string[] call = words[2].Split(' ', 2);
                UnityHost.Tap(words[1], call[0], call.Length > 1 ? call[1] : null);
                UnityHost.Frame();
                break;
            case "input":
                UnityHost.Type(words[1], words.Length > 2 ? words[2] : "");
                UnityHost.Frame();
                break;
            case "key":
                // Enum.Parse matches KeyCode names case-sensitively, and an unknown name throws.
                UnityHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                UnityHost.Frame();
                break;
            case "dump":
                // Substring(5) removes "dump ", so an object name that contains spaces stays
                // whole; a bare "dump" passes null.
                Console.WriteLine(UnityHost.Dump(words.Length > 1 ? command.Trim().Substring(5) : null));
                break;
            case "scene":
                UnityHost.LoadScene(words[1], words.Length > 2 ? words[2] : null);
                UnityHost.Frame();
                break;
            case "quit":
                UnityHost.Quit();
                return false;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
        // Commands other than quit also end the run when the game itself has asked to quit.
        return !UnityHost.QuitRequested;
    }

    public static void Stop()
    {
        // Quit is not called a second time when quit or the game already triggered it.
        if (!UnityHost.QuitRequested)
            UnityHost.Quit();
        if (_Server != null)
            _Server.Stop();
    }

    static void Main()
    {
        Start();
        string line;
        // The loop ends at end of input or when Run returns false. A command that throws prints
        // its message and reading goes on, and Stop runs after either exit.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                    break;
            }
            catch (Exception e)
            {
                Console.WriteLine("Command failed: " + e.Message);
            }
        }
        Stop();
    }
}
