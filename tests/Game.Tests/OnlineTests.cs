/*
 * Runs game sessions against the server data folder that GameRun prepares, and checks both the
 * game's state and the files the server writes there. It covers coupons, chat, the free board, the
 * action alarm, other players in the lobby, and cloud save and load. A test that needs another
 * phone starts a second GameRun, either on the first one's data folder or on a fresh folder. On
 * the first one's folder the profile is kept, so the title's GotoLobby button is used. A fresh
 * folder is filled by SameServer with a copy of the first start's files.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Jobs that talk to the game server: coupon, chat, free board, action alarm, other players, cloud save and backup.
public class OnlineTests
{
    /// <summary>
    /// One coupon line with its fields separated by '$': the code GIFT1 and a reward list of
    /// Cash(100), Coin(5000) and three Item_000001.
    /// </summary>
    const string Coupons = "GIFT1$1$Cash(100),Coin(5000),Item_000001(3)$2099-01-01";

    // The same server seen from another phone: a copy of the first one's server folder.
    static Action<string> SameServer(string from)
    {
        // The returned action is what GameRun calls with the new start's Server folder before the
        // game starts; it copies every file under from into that folder with the same relative
        // path, overwriting files already there.
        return server =>
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(server, Path.GetRelativePath(from, f));
                // File.Copy does not create folders, so each target's folder is made first.
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to, true);
            }
        };
    }

    [Fact]
    public void ACouponCodeFromTheServerGivesItsReward()
    {
        // Coupons.txt is written into the Server folder before the game starts, so the server
        // knows GIFT1 from the first request.
        using (GameRun game = new GameRun(null, server => File.WriteAllText(Path.Combine(server, "Coupons.txt"), Coupons)))
        {
            game.Login("Alice");
            long cash = (long)UserMgr.Singleton._Cash, coin = (long)UserMgr.Singleton._Coin;
            int mail = UserMgr.Singleton._MessageList.Count;
            game.Run("tap MainBtn MakeUI ETCMenuUI", "tap ETCMenuUI(Clone) ShowCouponUI", "input CouponUI(Clone)/_ValueGrid/Code GIFT1",
                "tap CouponUI(Clone) TouchDone", "wait 1");
            // Cash and coin rise by the coupon's amounts, and one message is added to the mail
            // list.
            Assert.Equal(cash + 100, (long)UserMgr.Singleton._Cash);
            Assert.Equal(coin + 5000, (long)UserMgr.Singleton._Coin);
            Assert.Equal(mail + 1, UserMgr.Singleton._MessageList.Count);
            // The event code Coupon_GIFT1 now marks the coupon as used, and the server's
            // store.json contains Alice's nick.
            Assert.True(MyUtil.CheckEventCode("Coupon_GIFT1"));
            Assert.True(game.Shows("CouponUI(Clone)/_ResultUI"));
            Assert.Contains("Alice", game.Server("store.json"));
        }
    }

    [Fact]
    public void AUsedOrUnknownCouponShowsItsAlertAndGivesNothing()
    {
        using (GameRun game = new GameRun(null, server => File.WriteAllText(Path.Combine(server, "Coupons.txt"), Coupons)))
        {
            game.Login("Alice");
            game.Run("tap MainBtn MakeUI ETCMenuUI", "tap ETCMenuUI(Clone) ShowCouponUI", "input CouponUI(Clone)/_ValueGrid/Code GIFT1",
                "tap CouponUI(Clone) TouchDone", "wait 1", "tap CouponUI(Clone) HideResultUI");
            // The first redemption succeeded and its result panel is hidden; cash is read now, so
            // the failed attempts below can be shown to add nothing.
            long cash = (long)UserMgr.Singleton._Cash;
            // The code is still in the field, so TouchDone tries GIFT1 a second time.
            game.Run("tap CouponUI(Clone) TouchDone");
            Assert.Equal("This coupon is already used.", Alert());
            game.Run(CloseAlert, "wait 1", "input CouponUI(Clone)/_ValueGrid/Code NOSUCH", "tap CouponUI(Clone) TouchDone", "wait 1");
            Assert.Equal("This coupon does not exist.", Alert());
            Assert.Equal(cash, (long)UserMgr.Singleton._Cash);
            Assert.False(game.Shows("CouponUI(Clone)/_ResultUI"));

            // The server unreachable: the loading overlay goes and the player is told.
            ExampleHost._Server.Stop();
            // CloseAlert first dismisses the not-exist alert; the retry then runs with NOSUCH
            // still in the field.
            game.Run(CloseAlert, "wait 1", "tap CouponUI(Clone) TouchDone", "wait 1");
            Assert.Equal("Could not reach the server. Try again.", Alert());
            Assert.False(game.Shows("LoadingUI(Clone)"));
        }
    }

    [Fact]
    public void AChatLineIsWrittenAndASecondStartReadsIt()
    {
        // dir carries the first start's data folder into the second start, which then reads the
        // same server files and the kept profile.
        string dir;
        using (GameRun game = new GameRun())
        {
            dir = game.DataDir;
            game.Login("Alice");
            game.Run("tap ChatUI TouchOpenUI", "wait 1", "tap ChatUI OpenWriteUI", "input ChatWriteUI(Clone)/_Text Hello all",
                "tap ChatWriteUI(Clone) TouchDone", "wait 1");
            // The chat file holds exactly one entry with the nick and the text, and the write
            // window closes after sending.
            Assert.Equal("{\"_List\":[{\"_Nick\":\"Alice\",\"_Text\":\"Hello all\"}]}", game.Server("IB/TXT/ChatList_usd.txt"));
            Assert.False(game.Shows("ChatWriteUI(Clone)"));
        }
        using (GameRun game = new GameRun(dir))
        {
            // GotoLobby enters with the kept profile rather than as a new guest.
            game.Run("wait 9", "tap TitleMgr GotoLobby", "wait 5", "tap ChatUI TouchOpenUI", "wait 1");
            // The chat slot shows the nick followed by a space and a colon.
            Assert.Equal("Alice :", Label("ChatUI/_Grid/ChatSlot(Clone)/Nick"));
            Assert.Equal("Hello all", Label("ChatUI/_Grid/ChatSlot(Clone)/Text"));
        }
    }

    [Fact]
    public void AChatLineOfTwentyCharactersIsRefused()
    {
        using (GameRun game = new GameRun())
        {
            game.Login("Alice");
            game.Run("tap ChatUI OpenWriteUI", "input ChatWriteUI(Clone)/_Text abcdefghijklmnopqrst", "tap ChatWriteUI(Clone) TouchDone", "wait 1");
            Assert.Equal("Too long.", Alert());
            Assert.True(game.Shows("ChatWriteUI(Clone)"));
            // Server returns "" for a missing file, so the refused line never created the chat
            // file.
            Assert.Equal("", game.Server("IB/TXT/ChatList_usd.txt"));
        }
    }

    [Fact]
    public void AFreeBoardPostIsListedAfterAReload()
    {
        using (GameRun game = new GameRun())
        {
            game.Login("Alice");
            // After the post and a reload, the single slot is numbered 1.
            game.Run("tap MainBtn MakeUI FreeBoardUI", "wait 1", "input FreeBoardUI(Clone)/_TextLabel First post",
                "tap FreeBoardUI(Clone) TouchWriteText", "wait 1", "tap FreeBoardUI(Clone) TouchReload", "wait 1");
            Assert.Equal("Alice", Label("FreeBoardUI(Clone)/_List/FreeBoard_Slot(Clone)/Nick"));
            Assert.Equal("1.", Label("FreeBoardUI(Clone)/_List/FreeBoard_Slot(Clone)/Num"));
            Assert.Equal("First post", Label("FreeBoardUI(Clone)/_List/FreeBoard_Slot(Clone)/Text"));
            Assert.NotEqual("", game.Server("IB/TXT/FreeBoard_01_usd.txt"));
            game.Run("tap FreeBoardUI(Clone)/Close OnClick");
            Assert.False(game.Shows("FreeBoardUI(Clone)"));
        }
    }

    [Fact]
    public void TheFreeBoardRefusesTwoPostsInARowAndAQuickReload()
    {
        using (GameRun game = new GameRun())
        {
            game.Login("Alice");
            game.Run("tap MainBtn MakeUI FreeBoardUI", "wait 1", "input FreeBoardUI(Clone)/_TextLabel First post",
                "tap FreeBoardUI(Clone) TouchWriteText", "wait 1");
            // Snapshot of the board file after the first post, used to show that the refused
            // second post leaves it as it was.
            string board = game.Server("IB/TXT/FreeBoard_01_usd.txt");
            game.Run("input FreeBoardUI(Clone)/_TextLabel Second post", "tap FreeBoardUI(Clone) TouchWriteText", "wait 1");
            Assert.Equal("Wait for another player to write.", Alert());
            Assert.Equal(board, game.Server("IB/TXT/FreeBoard_01_usd.txt"));

            // After a reload the button is disabled and its countdown label is filled in; 11 s
            // later it is enabled again.
            game.Run("tap FreeBoardUI(Clone) TouchReload", "wait 2");
            GameObject reload = UnityHost.Find("FreeBoardUI(Clone)/_ReloadBtn");
            Assert.False(reload.GetComponent<UIButton>().enabled);
            Assert.NotEqual("", Label("FreeBoardUI(Clone)/_ReloadCountLabel"));
            game.Run("wait 11");
            Assert.True(reload.GetComponent<UIButton>().enabled);
        }
    }

    [Fact]
    public void AGachaResultIsShownToOtherPlayersOnce()
    {
        string server;
        using (GameRun game = new GameRun())
        {
            game.Login("Alice");
            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI(Clone) GotoGachaScene", "wait 3", "tap MainBtn ShowEquipmentGachaUI",
                "tap GachaMenuUI(Clone) StartGacha Gacha,1", "wait 12");
            // The gacha writes an alarm entry with Alice's nick and info type 0.
            Assert.Contains("\"_Nick\":\"Alice\",\"_InfoType\":0", game.Server("IB/TXT/ActionAlarm_usd.txt"));
            // One's own feat is not shown.
            game.Run("tap MainBtn GoToLobby", "wait 65");
            Assert.False(game.Shows("ActionAlarm/_UI"));
            // The Server folder is kept so it can be copied into the next start's fresh data
            // folder.
            server = Path.Combine(game.DataDir, "Server");
        }
        string dir;
        using (GameRun game = new GameRun(null, SameServer(server)))
        {
            dir = game.DataDir;
            // Bob is a new profile on a copy of Alice's server files.
            game.Login("Bob");
            game.Run("wait 65");
            Assert.True(game.Shows("ActionAlarm/_UI"));
            Assert.Equal("Alice", Label("ActionAlarm/_UI/_NickLabel"));
            // The shown entry's code is kept in PlayerPrefs under ActionAlarm and matches a _Code
            // in the alarm file.
            Assert.Contains("\"_Code\":" + PlayerPrefs.GetInt("ActionAlarm") + ",", game.Server("IB/TXT/ActionAlarm_usd.txt"));
        }
        // The last shown code is not shown again.
        using (GameRun game = new GameRun(dir))
        {
            // Bob's own data folder again, with the kept code, so the same entry does not show
            // after another 65 s.
            game.Run("wait 9", "tap TitleMgr GotoLobby", "wait 65");
            Assert.False(game.Shows("ActionAlarm/_UI"));
        }
    }

    [Fact]
    public void OtherPlayersWalkTheLobbyAndShowTheirEquipment()
    {
        string server;
        using (GameRun game = new GameRun())
        {
            game.Login("Alice");
            // Alice equips the first inventory item, goes to the blacksmith and comes back, which
            // enters the lobby a second time.
            game.Run("tap MainBtn ShowMyInventory", "wait 1", "tap MyInventory_UI(Clone) TouchItem MyInventory_UI(Clone)/_ItemList/1",
                "tap MyInventory_UI(Clone) EquipItem", "tap MainBtn TouchBlackSmithBtn", "wait 3", "tap MainBtn GoToLobby", "wait 5");
            // Her own row, uploaded on the second entry, is skipped.
            Assert.False(game.Shows("TouchAnotherChar(Clone)"));
            server = Path.Combine(game.DataDir, "Server");
        }
        using (GameRun game = new GameRun(null, SameServer(server)))
        {
            game.Login("Bob");
            // Bob's lobby shows Alice from the copied files, with her character model Char_01_0.
            Assert.Equal("Alice", Label("TouchAnotherChar(Clone)/_Nick"));
            Assert.True(game.Shows("LobbyAnotherPlayerMgr/Char_01_0(Clone)"));
            game.Run("tap TouchAnotherChar(Clone) TouchBtn", "wait 1");
            Assert.Equal("Alice", Label("AnotherPlayerUI(Clone)/_NickLabel"));
            Assert.True(game.Shows("AnotherPlayerUI(Clone)/_CharPos/Char_01_0(Clone)"));
            // Her first equipment slot shows the Weapon_000001 icon, the weapon she equipped.
            Assert.Equal("Weapon_000001", UnityHost.Find("AnotherPlayerUI(Clone)/_EquipItemPos_0/ItemIcon(Clone)/_ItemSprite").GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void SettingsAreKeptAndACloudSaveRestoresOnAnotherPhone()
    {
        string first;
        using (GameRun game = new GameRun())
        {
            first = game.DataDir;
            game.Login("Alice");
            // Each tap stores 1 in PlayerPrefs, and the BGM icon then shows its Off mark.
            game.Run("tap MainBtn MakeUI ETCMenuUI", "tap ETCMenuUI(Clone) SetBGM", "tap ETCMenuUI(Clone) SetSFX", "tap ETCMenuUI(Clone) SetPostEffect");
            Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("SFX"), PlayerPrefs.GetInt("PostEffect") });
            Assert.True(game.Shows("ETCMenuUI(Clone)/_BGMIcon/Off"));

            // Signing in stores GooglePlay as the login type, and the save/load panel opens.
            game.Run("tap ETCMenuUI(Clone) GooglePlayLogin", "tap ETCMenuUI(Clone) ShowSaveLoadUI");
            Assert.Equal("GooglePlay", PlayerPrefs.GetString("LoginType"));
            Assert.True(game.Shows("ETCMenuUI(Clone)/_SaveLoadUI"));
            // The save goes through the system alert's confirmation. It then sets _CloudSave,
            // writes IB_Save.txt under the data folder's SavedGames, and adds a backup to
            // store.json under a 12-character key with the saved data and the nick.
            game.Run("tap ETCMenuUI(Clone) TouchCloudSave", "tap SystemAlert_UI(Clone) TouchDone", "wait 2");
            Assert.True((bool)UserMgr.Singleton._CloudSave);
            Assert.True(game.Shows("GameSaveDoneUI(Clone)"));
            Assert.True(File.Exists(Path.Combine(first, "SavedGames", "IB_Save.txt")));
            Assert.Matches("\"Backups\": \\{\\s*\"[A-Z0-9]{12}\": \\{\\s*\"UserData\": \"H4sI[^\"]+\",\\s*\"Nick\": \"Alice\"", game.Server("store.json"));
        }
        // A fresh data folder for the other phone, named the way GameRun names its own.
        string other = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        // SameServer is used directly here to copy the first phone's SavedGames into the new
        // folder before that start.
        SameServer(Path.Combine(first, "SavedGames"))(Path.Combine(other, "SavedGames"));
        using (GameRun game = new GameRun(other))
        {
            // The other phone signs in from the title and loads the cloud save through the same
            // confirmation.
            game.Run("wait 9", "tap TitleMgr GooglePlayLogin", "wait 5", "tap MainBtn MakeUI ETCMenuUI", "tap ETCMenuUI(Clone) ShowSaveLoadUI",
                "tap ETCMenuUI(Clone) TouchCloudLoad", "tap SystemAlert_UI(Clone) TouchDone", "wait 1");
            // The profile comes back as Alice; after the load _CloudSave is false, and no
            // IB_Save.txt is left in the folder.
            Assert.Equal("Alice", (string)UserMgr.Singleton._Nick);
            Assert.False((bool)UserMgr.Singleton._CloudSave);
            Assert.False(File.Exists(Path.Combine(other, "SavedGames", "IB_Save.txt")));
            // The done screen's button asks the app to quit.
            game.Run("tap GameLoadDoneUI(Clone) TouchGameOff");
            Assert.True(UnityHost.QuitRequested);
        }
    }

    [Fact]
    public void CloudSaveNeedsASignInAndLoadNeedsASave()
    {
        using (GameRun game = new GameRun())
        {
            game.Login("Alice");
            // Without a sign-in the save stops at an alert, and no confirmation opens.
            game.Run("tap MainBtn MakeUI ETCMenuUI", "tap ETCMenuUI(Clone) TouchCloudSave");
            Assert.Equal("Please sign in to Google Play.", Alert());
            Assert.False(game.Shows("SystemAlert_UI(Clone)"));

            // Once signed in, a load with nothing saved only alerts; the profile stays Alice and
            // no done screen opens.
            game.Run("tap ETCMenuUI(Clone) GooglePlayLogin", "tap ETCMenuUI(Clone) TouchCloudLoad", "tap SystemAlert_UI(Clone) TouchDone", "wait 1");
            Assert.Equal("No saved game.", Alert());
            Assert.Equal("Alice", (string)UserMgr.Singleton._Nick);
            Assert.False(game.Shows("GameLoadDoneUI(Clone)"));
        }
    }
}
