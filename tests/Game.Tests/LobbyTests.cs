/*
 * Drives the game through scripted GameRun commands and checks the lobby side: nickname entry and
 * what the server stores for it, the hub's menus, a save that a second run loads, the server clock
 * and the daily reset, music and sound settings, backup codes, and a stopped time server. Several
 * tests run two or three GameRun instances in turn. Each later run gets the first run's DataDir or
 * a copy of its Server/store.json, so it sees what the earlier run stored. The helpers read scene
 * objects through UnityHost, and game state is read from statics such as UserMgr.Singleton and
 * MyServerTime.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// First character and nickname, the lobby hub, server time and daily reset, sound.
public class LobbyTests
{
    /// <summary>
    /// Leaving for the blacksmith and coming back makes the game enter LobbyScene again, and the
    /// review-prompt and daily-reset tests need exactly that. The five-second waits let each scene
    /// load finish.
    /// </summary>
    static readonly string[] ToBlackSmithAndBack = { "tap MainBtn TouchBlackSmithBtn", "wait 5", "tap MainBtn GoToLobby", "wait 5" };

    /// <summary>
    /// Counts only the direct children of parent whose GameObject name matches exactly. Deeper
    /// descendants are not counted, and the result is 0 when none match.
    /// </summary>
    static int Count(string parent, string name)
    {
        Transform t = UnityHost.Find(parent).transform;
        return Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).gameObject.name == name);
    }

    /// <summary>
    /// Takes the first AudioSource on MyAudioMgr as the music channel; the tests read its clip name
    /// and playing state.
    /// </summary>
    static AudioSource Music()
    {
        return UnityHost.Find("MyAudioMgr").GetComponents<AudioSource>()[0];
    }

    /// <summary>
    /// Returns a callback that copies an earlier run's Server/store.json into a new server
    /// directory. It is passed with null as GameRun's first argument, so the new run's server
    /// already knows what the earlier run stored. File.Copy without overwrite throws if the target
    /// file exists.
    /// </summary>
    static Action<string> CopyStore(string fromDataDir)
    {
        return server => File.Copy(Path.Combine(fromDataDir, "Server", "store.json"), Path.Combine(server, "store.json"));
    }

    [Fact]
    public void FirstLobbyEntryAsksANicknameThatTheServerStores()
    {
        using (GameRun game = Lobby())
        {
            // The check view shows the nickname stripped of its space and punctuation: "Hero 1!"
            // becomes "Hero1". The profile's _Nick stays empty until FinalDone.
            game.Run("input SetNickUI(Clone)/_NickLabel Hero 1!", "tap SetNickUI StartCheck");
            Assert.Equal("Hero1", Label("SetNickUI(Clone)/_CheckUI/UI/Nick"));
            Assert.Equal("", (string)UserMgr.Singleton._Nick);

            game.Run("tap SetNickUI FinalDone", "wait 2");
            Assert.Equal("Hero1", (string)UserMgr.Singleton._Nick);
            Assert.False(game.Shows("SetNickUI(Clone)"));
            // Matches the raw text, so it relies on store.json being written with ": " between key
            // and value.
            Assert.Contains("\"Nick\": \"Hero1\"", File.ReadAllText(Path.Combine(game.DataDir, "Server", "store.json")));
        }
    }

    [Fact]
    public void LobbyHubOpensItsMenusAndItsSaveIsWhatARestartLoads()
    {
        // Keeps the first run's data directory so the second run can reopen the same save.
        string dir;
        int items;
        using (GameRun game = new GameRun())
        {
            dir = game.DataDir;
            game.Login("Hero1");
            // A new profile starts with 3,000 coin and 100 cash; the labels use a thousands
            // separator.
            Assert.Equal("3,000", Label("TopInfoScript/_CoinLabel"));
            Assert.Equal("100", Label("TopInfoScript/_CashLabel"));
            Assert.True(game.Shows("LobbyMainUI/_MainUI/MakeFreePetBtn"));
            Assert.True(game.Shows("LobbyMainUI/_MainUI/MyServerTime"));
            // After login, none of the three loading overlays is still showing.
            Assert.False(game.Shows("MyServerTime/_LockLoadingUI") || game.Shows("MyServerTime/_LoadingUI") || game.Shows("ChatUI/_Loading"));
            Assert.False(game.Shows("LobbyBtn/DetailBtn"));
            game.Run("tap LobbyBtn ShowMasterDetailBoard LobbyBtn");
            Assert.True(game.Shows("LobbyBtn/DetailBtn"));

            // The panel's GetMoney adds 10,000 coin, as the check 3,000 → 13,000 shows; the three
            // menus are then opened together.
            game.WithPanel().Run("tap CustomData/_CheatUI GetMoney", "tap MainBtn ShowMyInventory", "tap MainBtn ShowMyMessageUI", "tap LobbyBtn ShowPotalUI", "wait 1");
            Assert.Equal("13,000", Label("TopInfoScript/_CoinLabel"));
            Assert.True(game.Shows("MyInventory_UI(Clone)") && game.Shows("MessageUI(Clone)") && game.Shows("PotalUI(Clone)"));
            game.Run("tap MyInventory_UI(Clone)/Close OnClick", "tap MessageUI(Clone)/Close OnClick", "tap PotalUI(Clone)/Close OnClick");
            Assert.False(game.Shows("MyInventory_UI(Clone)") || game.Shows("MessageUI(Clone)") || game.Shows("PotalUI(Clone)"));

            // Two Escape presses still leave exactly one GameOffUI under _MainUI.
            game.Run("key Escape", "wait 1", "key Escape", "wait 1");
            Assert.Equal(1, Count("LobbyMainUI/_MainUI", "GameOffUI(Clone)"));
            game.Run("tap GameOffUI DestroyUI", "wait 1");
            Assert.False(game.Shows("GameOffUI(Clone)"));

            // Stage_1_4_1 open: the next lobby entry asks for a review.
            Assert.False(game.Shows("Review_UI(Clone)"));
            // The prompt is not checked right after the clears; it appears only once the lobby is
            // entered again.
            game.Run("tap CustomData/_CheatUI StageClear", "tap CustomData/_CheatUI StageClear", "tap CustomData/_CheatUI StageClear");
            // Taken before the scene round trip so the weapon list can be compared after it.
            int weapons = UserMgr._AllWeaponList.Count;
            game.Run(ToBlackSmithAndBack);
            Assert.True(game.Shows("Review_UI(Clone)"));
            Assert.Equal(weapons, UserMgr._AllWeaponList.Count); // the lobby's second UserMgr destroyed itself unstarted
            // Showing the prompt also stores 1 under the "Review" PlayerPrefs key.
            Assert.Equal(1, PlayerPrefs.GetInt("Review"));
            game.Run("tap Review_UI(Clone) OpenURL");
            Assert.False(game.Shows("Review_UI(Clone)")); // the store app opening closes the prompt
            // Recorded so the second run can prove the inventory came back from the save.
            items = UserMgr.Singleton._Inventory.Count;
            Assert.True(items > 0);
        }
        // Reuses the first run's data directory; entering through GotoLobby lands straight in
        // LobbyScene with no nickname prompt.
        using (GameRun game = new GameRun(dir))
        {
            game.Login(button: "GotoLobby");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            Assert.False(game.Shows("SetNickUI(Clone)"));
            Assert.Equal("Hero1", (string)UserMgr.Singleton._Nick);
            // The raw value 13000 matches the 13,000 label of the first run.
            Assert.Equal(13000, (int)UserMgr.Singleton._Coin);
            Assert.Equal(items, UserMgr.Singleton._Inventory.Count);
            Assert.Contains("Stage_1_4_1", UserMgr.Singleton._OpenStageList.Select(s => (string)s));
        }
    }

    [Fact]
    public void ServerTimeTicksAndANewDayResetsTheDailyContents()
    {
        using (GameRun game = Lobby())
        {
            Assert.True(MyServerTime._isDone);
            Assert.False(game.Shows("MyServerTime(Clone)/_Err"));
            DateTime t0 = MyServerTime._CurrentTime;
            // The stored start date is today's server date, so no daily reset is due at this
            // point.
            Assert.Equal(t0.Date, DateTime.Parse(UserMgr.Singleton._StartTime).Date);
            game.Run("wait 5");
            // Five seconds were waited; the range 4 to 6 leaves room for frame steps.
            Assert.InRange((MyServerTime._CurrentTime - t0).TotalSeconds, 4, 6);

            // The day of the stored start has passed; yesterday's league entries, quests and delivery resets were used.
            UserMgr.Singleton._StartTime = t0.Date.AddDays(-1).ToShortDateString();
            // Sets each counter to a used-up value (0 free entries, 5 quests, 2 resets) so that
            // the reset is visible in the checks below.
            UserMgr.Singleton._MyLeagueData._FreeEnterCount = 0;
            UserMgr.Singleton._MyQuestData._CompleteQuestCount = 5;
            UserMgr.Singleton._MyDeliveryData._ResetCount = 2;
            // Entering the lobby again is what runs the day check.
            game.Run(ToBlackSmithAndBack);
            Assert.Equal(MyUtil.GetConfigDB()._League_FreeEnter, (int)UserMgr.Singleton._MyLeagueData._FreeEnterCount);
            Assert.Equal(0, (int)UserMgr.Singleton._MyQuestData._CompleteQuestCount);
            Assert.Equal(0, (int)UserMgr.Singleton._MyDeliveryData._ResetCount);
            Assert.Equal(MyServerTime._CurrentTime.Date, DateTime.Parse(UserMgr.Singleton._StartTime).Date);
            // The JSON from Saved() also carries the new _StartTime, so the reset reached the save
            // and not only memory.
            Assert.Equal(MyServerTime._CurrentTime.Date, DateTime.Parse(JsonDocument.Parse(Saved()).RootElement.GetProperty("_StartTime").GetString()).Date);
        }
    }

    [Fact]
    public void MusicFollowsTheSceneAndTheSoundSettings()
    {
        using (GameRun game = Lobby())
        {
            // The lobby plays Town_01; the blacksmith switches to BlackSmith_01 and the return
            // switches back.
            Assert.Equal("Town_01", Music().clip.name);
            Assert.True(Music().isPlaying);

            game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5");
            Assert.Equal("BlackSmith_01", Music().clip.name);
            game.Run("tap MainBtn GoToLobby", "wait 5");
            Assert.Equal("Town_01", Music().clip.name);
            // The lobby's second SoundManager destroyed itself; the first one is kept.
            Assert.Single(UnityHost.Dump().Split('\n'), l => l.TrimEnd() == "SoundManager");
            Assert.True(SoundManager.Instance);

            game.Run("tap MainBtn MakeUI ETCMenuUI", "wait 1", "tap ETCMenuUI SetBGM");
            // BGM set to 1 means music off: the clip stops and the Off icon shows. A second tap
            // writes 0 and the music plays again.
            Assert.Equal(1, PlayerPrefs.GetInt("BGM"));
            Assert.False(Music().isPlaying);
            Assert.True(game.Shows("ETCMenuUI(Clone)/_BGMIcon/Off"));
            game.Run("tap ETCMenuUI SetBGM");
            Assert.Equal(0, PlayerPrefs.GetInt("BGM"));
            Assert.True(Music().isPlaying);

            game.Run("tap ETCMenuUI SetSFX");
            // SFX uses the same scheme, where 1 means off.
            Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
            Assert.True(game.Shows("ETCMenuUI(Clone)/_SFXIcon/Off"));

            // With BGM back on, entering a stage switches to Theme_01 and keeps it playing.
            game.Run(StageList, "tap Stage_1_1_1 TouchBtn", "wait 3");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.Equal("Theme_01", Music().clip.name);
            Assert.True(Music().isPlaying);
        }
    }

    [Fact]
    public void NicknameMistakesShowTheirAlertAndStoreNothing()
    {
        string first;
        using (GameRun game = new GameRun())
        {
            first = game.DataDir;
            game.Login();
            // "!?" leaves nothing once cleaned, so the alert asks for a nickname and the check
            // view never opens.
            game.Run("input SetNickUI(Clone)/_NickLabel !?", "tap SetNickUI StartCheck");
            Assert.Equal("Please enter a nickname.", Label("Alert_UI(Clone)/_TextLabel"));
            Assert.False(game.Shows("SetNickUI(Clone)/_CheckUI"));
            // Registers Hero1 on this first server so that the later runs, which get a copy of its
            // store, find the name taken.
            game.Run(Nick("Hero1"));
        }
        using (GameRun game = new GameRun(null, CopyStore(first)))
        {
            game.Login();
            // A ten-letter name is refused as too long.
            game.Run("input SetNickUI(Clone)/_NickLabel Abcdefghij", "tap SetNickUI StartCheck");
            Assert.Equal("Too long.", Label("Alert_UI(Clone)/_TextLabel"));
            Assert.False(game.Shows("SetNickUI(Clone)/_CheckUI"));
        }
        using (GameRun game = new GameRun(null, CopyStore(first)))
        {
            // Trying the taken name shows the alert, leaves _Nick empty and keeps SetNickUI open.
            game.Login("Hero1");
            Assert.Equal("This nickname is already in use.", Label("Alert_UI(Clone)/_TextLabel"));
            Assert.Equal("", (string)UserMgr.Singleton._Nick);
            Assert.True(game.Shows("SetNickUI(Clone)"));
            // Splitting on the entry and skipping the first piece leaves one piece per match: one
            // entry gives two pieces, and Skip(1) leaves one. Single therefore proves Hero1 was
            // not stored a second time.
            Assert.Single(File.ReadAllText(Path.Combine(game.DataDir, "Server", "store.json")).Split("\"Nick\": \"Hero1\"").Skip(1));
        }
    }

    [Fact]
    public void BackupCodeRestoresThatProfileAndAnUnknownCodeChangesNothing()
    {
        string first, code;
        using (GameRun game = new GameRun())
        {
            first = game.DataDir;
            game.Login("Saver1", "GooglePlayLogin");
            // Adds 10,000 coin, runs a cloud save from the ETC menu, confirms it and waits for the
            // upload.
            game.WithPanel().Run("tap CustomData/_CheatUI GetMoney", "tap MainBtn MakeUI ETCMenuUI", "wait 1", "tap ETCMenuUI TouchCloudSave", "wait 1", "tap SystemAlert_UI TouchDone", "wait 5");
            // The backup code is the single key under Backups; Single throws if the save left none
            // or more than one.
            using (JsonDocument store = JsonDocument.Parse(File.ReadAllText(Path.Combine(first, "Server", "store.json"))))
                code = store.RootElement.GetProperty("Backups").EnumerateObject().Single().Name;
        }
        using (GameRun game = new GameRun(null, CopyStore(first)))
        {
            game.Login();
            // Nine taps do not open the backup view; the tenth does.
            for (int i = 0; i < 9; i++)
                game.Run("tap SetNickUI ShowBackupUI");
            Assert.False(game.Shows("SetNickUI(Clone)/_BackupUI"));
            game.Run("tap SetNickUI ShowBackupUI");
            Assert.True(game.Shows("SetNickUI(Clone)/_BackupUI"));

            // An unknown code shows the alert and leaves the fresh profile's empty nick and 3,000
            // coin unchanged.
            game.Run("input _CodeObj NOSUCHCODE12", "tap SetNickUI TouchCheckCode", "wait 1");
            Assert.Equal("No backup has this code.", Label("Alert_UI(Clone)/_TextLabel"));
            Assert.Equal("", (string)UserMgr.Singleton._Nick);
            Assert.Equal(3000, (int)UserMgr.Singleton._Coin);

            // The real code restores Saver1 with 13,000 coin, sets _CloudSave to false and shows
            // GameLoadDoneUI.
            game.Run("input _CodeObj " + code, "tap SetNickUI TouchCheckCode", "wait 1");
            Assert.Equal("Saver1", (string)UserMgr.Singleton._Nick);
            Assert.Equal(13000, (int)UserMgr.Singleton._Coin);
            Assert.False((bool)UserMgr.Singleton._CloudSave);
            Assert.True(game.Shows("GameLoadDoneUI(Clone)"));
        }
    }

    [Fact]
    public void AFailedTimeRequestShowsTheErrorAndHoldsTime()
    {
        using (GameRun game = Lobby())
        {
            // With the server stopped, the scene change still happens, but the time request fails.
            // The error shows, _isDone stays false, and timeScale 0 freezes game time.
            ExampleHost._Server.Stop();
            game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5");
            Assert.Equal("BlackSmithScene", UnityHost.CurrentScene);
            Assert.True(game.Shows("MyServerTime(Clone)/_Err"));
            Assert.False(MyServerTime._isDone);
            Assert.Equal(0f, Time.timeScale);
        }
    }
}
