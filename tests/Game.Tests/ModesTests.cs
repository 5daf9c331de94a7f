/*
 * Drives whole game sessions through GameRun's command lines, then checks the game's statics and
 * the visible UI after each step. It covers the dungeon, the dungeon's key-spending loop, the
 * league and the dice mini game. Each test builds its own start with Lobby, often reopening it
 * with WithPanel so the developer panel can grant keys, levels or money. It disposes the start at
 * the end of its using block, so the next start begins from reset statics. The dungeon tests share
 * FirstFloor to enter floor slot 0 and PlayOn to let play run until a condition holds. The league
 * tests share SeedOpponents and SeasonStarted to prepare the opponents' table and the season's
 * day.
 */
using System;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Dungeon deaths, dungeon loop, dungeon tower, league PvP, dice mini game.
public class ModesTests
{
    /// <summary>
    /// Path of the first slot in the dungeon's floor grid; later slots are addressed with an index
    /// suffix, as DungeonFloorSlot[1] for the second.
    /// </summary>
    const string Floor0 = "DungeonFloorUI(Clone)/UI/_FloorGrid/DungeonFloorSlot";

    [Fact]
    public void DungeonTeamOrderFloorKeyClearBoxAndReset()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // Input: a second character bought in the shop, keys and levels from the developer panel.
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI TouchChangeCharBtn", "wait 1",
                "tap CharShopUI/_Grid/Char_02 TouchBuyBtn", "wait 1", "tap CustomData/_CheatUI GetKey",
                "tap CustomData/_CheatUI CustomBtn", "tap CustomData/_CheatUI CustomBtn");
            // The current character is dragged onto the second slot: the two swap places.
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", "tap PotalUI(Clone) TouchDungeonBtn", "wait 1",
                "tap SelectTeamUI(Clone)/_MoveList/Char_01 StartDragging",
                "tap SelectTeamUI(Clone)/_MoveList/Char_01 StopDragging SelectTeamUI(Clone)/_MoveList/Char_02", "wait 1",
                "tap SelectTeamUI(Clone) GoToDungeon", "wait 3", "tap DungeonUI ShowDungeonFloorUI", "wait 3");
            Assert.Equal("DungeonLobbyScene", UnityHost.CurrentScene);
            // After the swap Char_02 sits first in the character list and the current index is 1,
            // so the character that was playing now fills the second slot.
            Assert.Equal("Char_02", (string)UserMgr.Singleton._CharList[0]._CharBaseCode);
            Assert.Equal(1, (int)UserMgr.Singleton._CurrentCharIndex);
            // Slot 0 can be entered, and slot 1 carries its _TopFloor mark.
            Assert.True(game.Shows(Floor0 + "/_Open"));
            Assert.True(game.Shows("DungeonFloorUI(Clone)/UI/_FloorGrid/DungeonFloorSlot[1]/_TopFloor"));

            // Entering a floor slot spends one key, so nine are left once the run starts in
            // MainScene.
            game.Run("tap " + Floor0 + " GoToDungeon", "wait 3");
            Assert.Equal(9, Count("Item_000500"));
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.Equal(StageMode.Dungeon, MainSceneMgr._StageData._StageMode);
            // Up to 60 waits of 10 s, 600 s of play, until the clear screen appears; the assert
            // below fails if it never does.
            for (int i = 0; i < 60 && !game.Shows("StageClearUI(Clone)"); i++)
                game.Run("wait 10");
            Assert.True(game.Shows("StageClearUI(Clone)/_DungeonRewardUI"));
            // A slot spans ten floors, so the run through slot 0 ends on floor 10, the slot's
            // last.
            Assert.Equal(10, (int)MainSceneMgr._StageData._Floor);
            // The clear sets the slot's entry _Floor to false, which the floor list draws as
            // broken, and appends an entry for the next slot, so the list grows from one entry to
            // two.
            Assert.False((bool)UserMgr.Singleton._ClearDungeonFloorIndex[0]._Floor);
            Assert.Equal(2, UserMgr.Singleton._ClearDungeonFloorIndex.Count);
            // The floor's box (DungeonBox_01: 1-2 keys), opened 1.5 s after the clear screen, and its sand (Item_000060 or Item_000061).
            game.Run("wait 2");
            // Nine keys plus the box's one or two gives 10 or 11.
            Assert.InRange(Count("Item_000500"), 10, 11);
            Assert.Equal(1, Count("Item_000060") + Count("Item_000061"));

            // After the rest of the clear screen's time the player goes back to the dungeon lobby,
            // where the floor list now draws slot 0 as broken.
            game.Run("wait 3", "tap StageClearUI(Clone) GoToDungenLobbyScene", "wait 3", "tap DungeonUI ShowDungeonFloorUI", "wait 3");
            Assert.True(game.Shows(Floor0 + "/_Broken"));
            int keys = Count("Item_000500");
            // A broken slot refuses entry with an alert and the scene stays the same.
            game.Run("tap " + Floor0 + " GoToDungeon");
            Assert.Equal("This floor is closed.", Alert());
            Assert.Equal("DungeonLobbyScene", UnityHost.CurrentScene);
            game.Run(CloseAlert);
            // The reset sets entry 0 back to true for one key; keys - 1 counts from the value read
            // before the refused entry, which also shows that the refused tap took none.
            game.Run("wait 1", "tap DungeonFloorUI(Clone) TouchResetBtn", "wait 1");
            Assert.True((bool)UserMgr.Singleton._ClearDungeonFloorIndex[0]._Floor);
            Assert.Equal(keys - 1, Count("Item_000500"));
            game.Run(CloseAlert);
            // With no broken slot left, a second reset only alerts and leaves the key count as it
            // was.
            game.Run("wait 1", "tap DungeonFloorUI(Clone) TouchResetBtn", "wait 1");
            Assert.Equal("No floor to reset.", Alert());
            Assert.Equal(keys - 1, Count("Item_000500"));

            // Broken floors up to the second special one (index 9, floors 91-100): the reset reopens only the floors it charges for.
            game.Run(CloseAlert);
            // Entries 2 to 9 are appended straight to the profile as broken, giving ten entries;
            // entry 1 stays as the clear left it.
            for (int i = 2; i < 10; i++)
                UserMgr.Singleton._ClearDungeonFloorIndex.Add(new MyDungeonData { _Floor = false });
            // ReloadFloorList makes the floor list read the edited data before the reset runs.
            game.Run("tap DungeonFloorUI(Clone) ReloadFloorList", "tap DungeonFloorUI(Clone) TouchResetBtn", "wait 1");
            // Entry 8 is reopened while entries 4 and 9 both stay broken.
            Assert.True((bool)UserMgr.Singleton._ClearDungeonFloorIndex[8]._Floor);
            Assert.False((bool)UserMgr.Singleton._ClearDungeonFloorIndex[4]._Floor || (bool)UserMgr.Singleton._ClearDungeonFloorIndex[9]._Floor);
        }
    }

    // Lobby, the dungeon's floor list, into the first floor.
    static void FirstFloor(GameRun game)
    {
        // Enters with the team in its current order and spends one key on slot 0, so callers grant
        // keys from the developer panel first.
        game.Run("tap LobbyBtn ShowPotalUI", "wait 1", "tap PotalUI(Clone) TouchDungeonBtn", "wait 1",
            "tap SelectTeamUI(Clone) GoToDungeon", "wait 3", "tap DungeonUI ShowDungeonFloorUI", "wait 3", "tap " + Floor0 + " GoToDungeon", "wait 3");
    }

    /// <summary>
    /// Lets play run in 2 s steps until done returns true or 600 steps, 1200 s, have passed; it
    /// never fails by itself, so callers assert the state they waited for.
    /// </summary>
    static void PlayOn(GameRun game, Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
            game.Run("wait 2");
    }

    [Fact]
    public void TheDungeonLoopSpendsAKeyPerFloorUntilTheKeysRunOut()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            game.Run("tap CustomData/_CheatUI GetKey", "tap CustomData/_CheatUI CustomBtn", "tap CustomData/_CheatUI CustomBtn");
            FirstFloor(game);
            Func<bool> clear = () => game.Shows("StageClearUI(Clone)");
            PlayOn(game, clear);
            // The 2 s wait lets the box open 1.5 s after the clear screen, so its keys are already
            // in the snapshot below.
            game.Run("wait 2");
            int keys = Count("Item_000500");
            // The first loop is started by hand: the loop index becomes 1, and play goes on at
            // floor 11, the next slot's first floor, for one key.
            game.Run("tap StageClearUI(Clone) TouchLoopDungeonPlay", "wait 3");
            Assert.Equal(1, MainSceneMgr._LoopDungeonIndex);
            Assert.Equal(11, (int)MainSceneMgr._StageData._Floor);
            Assert.Equal(keys - 1, Count("Item_000500"));

            // Each later clear counts five seconds down and goes on by itself.
            PlayOn(game, clear);
            // From the second clear on, the reward panel shows the WaitLoopPlay countdown instead
            // of waiting for a tap.
            Assert.True(game.Shows("StageClearUI(Clone)/_DungeonRewardUI/WaitLoopPlay"));
            game.Run("wait 2");
            keys = Count("Item_000500");
            // 2 s plus 4 s passes the five-second countdown, so the loop moves to index 2 and
            // floor 21 and takes one key.
            game.Run("wait 4");
            Assert.Equal(2, MainSceneMgr._LoopDungeonIndex);
            Assert.Equal(21, (int)MainSceneMgr._StageData._Floor);
            Assert.Equal(keys - 1, Count("Item_000500"));

            // The keys are gone before the countdown ends: the loop stops on the clear screen.
            PlayOn(game, clear);
            game.Run("wait 2");
            // Every key is removed after the box has paid out but before the countdown ends.
            UserMgr.Singleton.RemoveItem("Item_000500", Count("Item_000500"));
            game.Run("wait 4");
            Assert.Equal("You have no dungeon keys.", Alert());
            // The loop index drops to -1 and the floor stays at 30, the third slot's last, since
            // no new run began.
            Assert.Equal(-1, MainSceneMgr._LoopDungeonIndex);
            Assert.Equal(30, (int)MainSceneMgr._StageData._Floor);
            Assert.True(game.Shows("StageClearUI(Clone)"));
        }
    }

    [Fact]
    public void InTheDungeonTheRunEndsOnlyWhenTheLastCharacterFalls()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // Two characters at level 1, with keys from the developer panel.
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI TouchChangeCharBtn", "wait 1",
                "tap CharShopUI/_Grid/Char_02 TouchBuyBtn", "wait 1", "tap CustomData/_CheatUI GetKey");
            FirstFloor(game);
            // team refers to the profile's character list, so the conditions below read HP values
            // as the fight changes them.
            var team = UserMgr.Singleton._CharList;
            PlayOn(game, () => (int)team[0]._HP == 0);
            game.Run("wait 3");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            // The run goes on in MainScene, with Char_02 fighting in place of the fallen first
            // character.
            Assert.Equal("Char_02", (string)MainSceneMgr.Singleton._MyChar.GetComponent<Player>()._CharData._CharBaseCode);
            PlayOn(game, () => game.Shows("StageClearUI(Clone)"));
            Assert.True(game.Shows("StageClearUI(Clone)"));

            // On the next floor both fall: back to the dungeon's lobby, the floor not cleared.
            game.Run("wait 3", "tap StageClearUI(Clone) GoToDungenLobbyScene", "wait 3", "tap DungeonUI ShowDungeonFloorUI", "wait 3",
                "tap DungeonFloorUI(Clone)/UI/_FloorGrid/DungeonFloorSlot[1] GoToDungeon", "wait 3");
            // Waits until the game leaves MainScene, which it does once the last character has
            // fallen.
            PlayOn(game, () => UnityHost.CurrentScene != "MainScene");
            Assert.Equal("DungeonLobbyScene", UnityHost.CurrentScene);
            Assert.Equal(0, (int)team[1]._HP);
            // Entry 1 stays true, the state of a slot not yet cleared; a clear would have set it
            // to false, as happened to entry 0 in the first test.
            Assert.True((bool)UserMgr.Singleton._ClearDungeonFloorIndex[1]._Floor);
        }
    }

    // The operator's seed of the PvP opponents, with the designer's switch on the league scene: ten
    // copies of the current player named Bot_n in the table of each league level.
    static void SeedOpponents(GameRun game)
    {
        // Loads the league scene with _ResetServerPlayerList set on LeagueMgr, then gives it 5 s.
        game.Run("scene LeagueScene LeagueMgr {_ResetServerPlayerList=true}", "wait 5");
    }

    // The season started on the server's day given (its last day is six days later).
    static void SeasonStarted(int daysAgo)
    {
        // The start date is stored as a short date string counted back from the server's current
        // time: 0 makes today the season's first day, 6 its last.
        UserMgr.Singleton._MyLeagueData._StartDate = MyServerTime._CurrentTime.AddDays(-daysAgo).ToShortDateString();
    }

    const string ToLeague = "tap PotalUI(Clone) TouchLeagueBtn";

    [Fact]
    public void LeagueMatchAgainstStoredPlayersTurnsTheStartLossIntoAWin()
    {
        using (GameRun game = Lobby())
        {
            SeedOpponents(game);
            // Input: levels from the developer panel after the seed, so the player outclasses the bots.
            game.WithPanel().Run("tap CustomData/_CheatUI CustomBtn", "tap CustomData/_CheatUI CustomBtn");
            SeasonStarted(0);
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", ToLeague, "wait 5");
            Assert.Equal("LeagueScene", UnityHost.CurrentScene);
            MyLeagueData d = UserMgr.Singleton._MyLeagueData;
            // Snapshot of the free entries; the match must spend exactly one of them.
            int free = d._FreeEnterCount;

            game.Run("tap LeagueMainBtn ShowLeagueBattleUI", "wait 1", "tap EquipPotionUI(Clone) ShowLeagueBattleMenuUI", "wait 1",
                "tap LeagueBattleMenuUI(Clone) TouchSelectBtn", "tap LeagueBattleMenuUI(Clone) TouchSelectBtn", "wait 3");
            Assert.Equal(free - 1, (int)d._FreeEnterCount);
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            // A match is booked as a loss when it starts: lose count 1 and exp 5 before any
            // fighting.
            Assert.Equal(1, (int)d._LoseCount);
            Assert.Equal(5, (int)d._Exp);
            // Up to 120 s of fight, until the result screen appears.
            for (int i = 0; i < 120 && !game.Shows("LeagueResultUI(Clone)"); i++)
                game.Run("wait 1");
            // The win replaces the start's loss: the lose count goes back to 0, the win count is
            // 1, and exp goes from 5 to 20.
            Assert.Equal(1, (int)d._WinCount);
            Assert.Equal(0, (int)d._LoseCount);
            Assert.Equal(20, (int)d._Exp);
            Assert.True(game.Shows("LeagueResultUI(Clone)/UI/Win") && !game.Shows("LeagueResultUI(Clone)/UI/Lose"));
            // The match wrote the player into the opponents' table of ten.
            LeaguePlayerList table = JsonReader.Deserialize<LeaguePlayerList>(Zipper.UnzipString(game.Server("Pvp/" + MyUtil.GetCountryCode() + "_1.txt")));
            Assert.Equal(10, table.List.Count);
            Assert.Contains(table.List, p => p.Nick == (string)UserMgr.Singleton._Nick);

            game.Run("tap LeagueResultUI(Clone) TouchExit", "wait 5");
            Assert.Equal("LeagueScene", UnityHost.CurrentScene);
            // Back in the league scene, the first rank row shows the player with 5 rank points and
            // no blank mark.
            Assert.Equal("5", Label("LeagueMgr/1/RankPoint"));
            Assert.Equal((string)UserMgr.Singleton._Nick, Label("LeagueMgr/1/Nick"));
            Assert.False(game.Shows("LeagueMgr/1/Blank"));
        }
    }

    [Fact]
    public void ALeagueMatchWithNoOpponentsGoesBackToTheLeague()
    {
        using (GameRun game = Lobby())
        {
            // No seed ran here, so there is no opponent; after 5 s the game is back in the league
            // scene with its main buttons.
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", ToLeague, "wait 5", "tap LeagueMainBtn ShowLeagueBattleUI", "wait 1",
                "tap EquipPotionUI(Clone) ShowLeagueBattleMenuUI", "wait 1", "tap LeagueBattleMenuUI(Clone) TouchSelectBtn", "tap LeagueBattleMenuUI(Clone) TouchSelectBtn", "wait 5");
            Assert.Equal("LeagueScene", UnityHost.CurrentScene);
            Assert.True(game.Shows("LeagueMainBtn"));
        }
    }

    [Fact]
    public void TitlesRankPagesAndTheSeasonEnd()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // GetMoney pays for the title bought below.
            game.Run("tap CustomData/_CheatUI GetMoney");
            // Six days back makes today the season's last day; two wins are set so their reset to
            // 0 can be seen.
            SeasonStarted(6);
            UserMgr.Singleton._MyLeagueData._WinCount = 2;
            long coin = (long)UserMgr.Singleton._Coin, cash = (long)UserMgr.Singleton._Cash;
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", ToLeague, "wait 5");
            // The last day of the season: battles are locked and the season's reward is paid.
            Assert.True(game.Shows("LeagueMgr/_BattleBtnLock"));
            Assert.True(game.Shows("FinishLeagueUI(Clone)"));
            // The season's reward adds 100 cash and clears the win count.
            Assert.Equal(cash + 100, (long)UserMgr.Singleton._Cash);
            Assert.Equal(0, (int)UserMgr.Singleton._MyLeagueData._WinCount);
            game.Run("tap FinishLeagueUI(Clone) DestoryUI", "wait 1");

            game.Run("tap LeagueMainBtn ShowLeagueInfoUI", "wait 1", "tap LeagueInfoUI(Clone) TouchAddTitle", "wait 1");
            // A new title costs 1000 coin and raises the highest owned title code to 1.
            Assert.Equal(1, (int)UserMgr.Singleton._MyLeagueData._MaxTitleCode);
            Assert.Equal(coin - 1000, (long)UserMgr.Singleton._Coin);
            game.Run(CloseAlert);
            // The > arrow picks the next title and SetLeagueTitle puts it on, so the title code
            // becomes 1 and the label reads Challenger.
            game.Run("wait 1", "tap LeagueInfoUI(Clone) TouchChangeTitle LeagueInfoUI(Clone)/_AddTitleUI/UI/>", "tap LeagueInfoUI(Clone) SetLeagueTitle");
            Assert.Equal(1, (int)UserMgr.Singleton._MyLeagueData._TitleCode);
            Assert.Equal("Challenger", Label("LeagueInfoUI(Clone)/_TitleLabel"));
            game.Run("tap LeagueInfoUI(Clone) TouchAddTitle", "wait 1");
            // Title 1 is the last, so a second purchase only alerts, and neither the title code
            // nor the coin changes.
            Assert.Equal("No more titles.", Alert());
            Assert.Equal(1, (int)UserMgr.Singleton._MyLeagueData._MaxTitleCode);
            Assert.Equal(coin - 1000, (long)UserMgr.Singleton._Coin);
            game.Run(CloseAlert);

            game.Run("wait 1", "tap LeagueMainBtn ShowAllRankUI", "wait 2");
            Assert.Equal("1~10", Label("LeagueRankUI(Clone)/_RankListLabel"));
            // Minus on the first page stays on 1~10, and the following Plus moves to 11~20; had
            // Minus gone below page 1, the pair would have ended back on 1~10.
            game.Run("tap LeagueRankUI(Clone) TouchChangeIndex LeagueRankUI(Clone)/Minus", "tap LeagueRankUI(Clone) TouchChangeIndex LeagueRankUI(Clone)/Plus", "wait 2");
            Assert.Equal("11~20", Label("LeagueRankUI(Clone)/_RankListLabel"));
            // Page two has no ranked players, so its _NoRank mark shows.
            Assert.True(game.Shows("LeagueRankUI(Clone)/_NoRank"));

            // A failed page request hides the loading mark, so the pages still turn.
            ExampleHost._Server.Stop();
            // With the server stopped, each Plus still turns the page, to 21~30 and then 31~40.
            game.Run("tap LeagueRankUI(Clone) TouchChangeIndex LeagueRankUI(Clone)/Plus", "wait 2", "tap LeagueRankUI(Clone) TouchChangeIndex LeagueRankUI(Clone)/Plus", "wait 2");
            Assert.Equal("31~40", Label("LeagueRankUI(Clone)/_RankListLabel"));
            Assert.False(game.Shows("LeagueRankUI(Clone)/_LoadingObj"));
        }
    }

    const string OpenDice = "tap PotalUI(Clone) TouchMiniGameBtn";

    [Fact]
    public void DiceGamePaysEachWinAndKeepsTheBestScore()
    {
        using (GameRun game = Lobby())
        {
            // Balances and item counts are read before the game, so each win's reward can be
            // summed from the differences.
            long coin = (long)UserMgr.Singleton._Coin, cash = (long)UserMgr.Singleton._Cash;
            int keys = Count("Item_000510"), stones = Count("Item_000020"), pieces = Count("Item_000031");
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", OpenDice, "wait 1", "tap MinigameList(Clone) TouchDiceGame", "wait 3");
            DiceGameUI dice = UnityHost.Find("DiceGameUI").GetComponent<DiceGameUI>();
            // At most 40 rounds: the choice is Up when the enemy's die shows 10 or less and Down
            // above that, until the game-over panel appears.
            for (int i = 0; i < 40 && !game.Shows("DiceGameUI/_GameOverUI"); i++)
                game.Run("tap DiceGameUI TouchBtn DiceGameUI/UI/" + (dice._EnemyDiceValue <= 10 ? "Up" : "Down"), "wait 3");
            Assert.True(game.Shows("DiceGameUI/_GameOverUI"));
            int points = int.Parse(UnityHost.Find("DiceGameUI/_PointLabel").GetComponent<UILabel>().text);
            // At least one win is needed for the reward sum below to check anything; coin counts
            // by its 100 per win.
            Assert.True(points > 0);
            // Each win pays its first reward slot: 100 coin, 1 cash, 1 ticket, 1 stone or 1 piece.
            Assert.Equal(points, (int)((long)UserMgr.Singleton._Coin - coin) / 100 + (int)((long)UserMgr.Singleton._Cash - cash)
                + Count("Item_000510") - keys + Count("Item_000020") - stones + Count("Item_000031") - pieces);
            // The best score is kept in PlayerPrefs and also sent to the server's dice table as a
            // Point field with the same value.
            Assert.Equal(points, PlayerPrefs.GetInt("DiceGameBest"));
            Assert.Contains("\"Point\":" + points, game.Server("IB/TXT/DiceGame_Player.txt"));

            // Try again hides the game-over panel and shows the kept best score, formatted with
            // group separators by n0.
            game.Run("tap DiceGameUI TouchTryAgain", "wait 3");
            Assert.False(game.Shows("DiceGameUI/_GameOverUI"));
            Assert.Equal(points.ToString("n0"), UnityHost.Find("DiceGameUI/_LocalBestLabel").GetComponent<UILabel>().text);
            game.Run("tap DiceGameUI GotoLobby", "wait 3");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
        }
    }

    [Fact]
    public void AfterThreeCashRewardsNoSlotOffersCash()
    {
        using (GameRun game = Lobby())
        {
            // Set after Lobby, because each GameRun start resets this counter to 0; three cash
            // rewards already taken should leave cash out of every slot.
            MiniGameMgr._GetCash = 3;
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", OpenDice, "wait 1", "tap MinigameList(Clone) TouchDiceGame", "wait 3");
            Transform list = UnityHost.Find("DiceGameUI/_RewardList").transform;
            // The table has ten reward slots, and none of them shows its cash icon.
            Assert.Equal(10, list.childCount);
            for (int i = 0; i < list.childCount; i++)
                Assert.False(list.GetChild(i).FindChild("Item/Cash").gameObject.activeSelf);
        }
    }
}
