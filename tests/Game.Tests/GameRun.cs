using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One start of the program as the example joins it: a data folder, the server stand-in, TitleScene.
public sealed class GameRun : IDisposable
{
    public readonly string DataDir;

    public GameRun(string dataDir = null, Action<string> operatorFiles = null)
    {
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(DataDir, "Server"));
        if (operatorFiles != null)
            operatorFiles(Path.Combine(DataDir, "Server"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "7");
        UnityHost.Reset();
        // The game's statics that a start fills up; one process runs many starts here.
        UserMgr._MaxCharLv = 0;
        UserMgr._AllWeaponList.Clear();
        UserMgr._AllShieldList.Clear();
        UserMgr._AllAccessoriList.Clear();
        MiniGameMgr._GetCash = 0;
        ExampleHost.Start();
    }

    // One command a line; a string may hold several lines.
    public void Run(params string[] commands)
    {
        foreach (string c in commands)
            foreach (string line in c.Split('\n'))
                ExampleHost.Run(line);
    }

    // The lobby's board and one of its menus; the world map's loadout goes on to the stage list with the potions put on.
    public const string CloseAlert = "wait 0.2\ntap Alert_UI(Clone)/Close OnClick";
    public const string QuestBoard = "tap LobbyBtn ShowMasterDetailBoard LobbyBtn\ntap LobbyBtn ShowQuestBoard\nwait 1";
    public const string WorldMap = "tap LobbyBtn ShowMasterDetailBoard LobbyBtn\ntap LobbyBtn ShowWorldMapUI\nwait 1";
    public const string StageList = WorldMap + "\ntap EquipPotionUI(Clone) AutoEquipHpPotion\ntap EquipPotionUI(Clone) StartStory\nwait 1";

    public bool Shows(string nameOrPath)
    {
        return UnityHost.Find(nameOrPath) != null;
    }

    // A start that enters the lobby: see Login.
    public static GameRun Lobby(string dataDir = null, Action<string> operatorFiles = null, string nick = null, string button = "GuestLogin")
    {
        GameRun game = new GameRun(dataDir, operatorFiles);
        game.Login(nick, button);
        return game;
    }

    // The title, a login button (the guest login, or GotoLobby for a kept profile), then a nickname when one is given.
    public void Login(string nick = null, string button = "GuestLogin")
    {
        Run("wait 9", "tap TitleMgr " + button, "wait 5");
        if (nick != null)
            Run(Nick(nick));
    }

    // The lobby opened again as the designer starts it from the editor, with the developer panel's switch on.
    public GameRun WithPanel()
    {
        Run("scene LobbyScene CustomData {_CheatUIOff=true}", "wait 3");
        return this;
    }

    // A nickname typed, checked and confirmed on the nickname screen; a nickname keeps the profile across lobby entries.
    public static string[] Nick(string nick = "Hero")
    {
        return new[] { "input SetNickUI(Clone)/_NickLabel " + nick, "tap SetNickUI(Clone) StartCheck", "tap SetNickUI(Clone) FinalDone", "wait 2" };
    }

    // The text of a UILabel, or null when nothing is at the path.
    public static string Label(string path)
    {
        GameObject go = UnityHost.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    // The text of the newest alert.
    public static string Alert()
    {
        AlertUI[] alerts = MyUtil.GetMainUI().GetComponentsInChildren<AlertUI>();
        return alerts.Length == 0 ? null : alerts[alerts.Length - 1]._TextLabel.text;
    }

    // The blocking alert's text, or null when none is shown; the alert is closed with its button, then the commands run.
    public string TakeAlert(params string[] then)
    {
        GameObject go = UnityHost.Find("Alert_UI(Clone)");
        if (go == null)
            return null;
        string text = go.GetComponent<AlertUI>()._TextLabel.text;
        Run(CloseAlert);
        Run(then);
        return text;
    }

    public static int Count(string code) { return MyUtil.GetItemCountFromInventory(code); }

    public static long Coins { get { return (long)UserMgr.Singleton._Coin; } }

    // The saved profile as the game reads it back.
    public static string Saved() { return MyEncrypt.Decrypt(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("UserData")); }

    // A file of the server's data folder, or "" when there is none.
    public string Server(string file)
    {
        string path = Path.Combine(DataDir, "Server", file);
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    public void Dispose()
    {
        ExampleHost.Stop();
        UnityHost.Reset();
    }
}
