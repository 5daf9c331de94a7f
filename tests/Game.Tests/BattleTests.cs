/*
 * Drives the game end to end through GameRun's text commands (tap, wait, key, scene), then checks
 * scenes, shown objects and the static state on UserMgr, MainSceneMgr and the character data. Each
 * test opens a fresh GameRun inside using, reaches the stage list through ToWorldMap or the
 * developer panel, and starts a stage by tapping its button. Battles by hand are played by Fight,
 * which reads MainSceneMgr.Singleton between commands and asks Arrow for the next key, so it only
 * waits until a battle is loaded. Fight is internal, and InventoryTests also calls it to play a
 * stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Stage select, battle, stage clear, game over and time over, sweep, loop play, story and locks.
public class BattleTests
{
    // Title, guest login, the world map with the potions put on.
    static void ToWorldMap(GameRun game)
    {
        game.Login("Hero");
        // StageList ends on the stage list with HP potions auto-equipped, which every stage tap
        // below needs.
        game.Run(StageList);
    }

    // Plays by hand as a player who watches the screen: steers with the arrow keys toward the
    // nearest monster (or the open portal) and drinks a potion under half HP, until done.
    internal static void Fight(GameRun game, Func<bool> done, float seconds)
    {
        // t only counts rounds of a third of a second: a round of ten commands waits 10 × 0.03 =
        // 0.3 s when no key is chosen, so seconds = 300 allows up to 900 rounds and 9,000
        // commands. done is checked once a round, not after each command.
        for (float t = 0; t < seconds && !done(); t += 1f / 3)
        {
            // When the manager or the character is null the potion step is skipped, Arrow gives
            // null as well, and the round only waits.
            MainSceneMgr m = MainSceneMgr.Singleton;
            if (m != null && m._MyChar != null)
            {
                Unit me = m._MyChar.GetComponent<Unit>();
                // Drinks below half of MaxHP (with MaxHP 100, 49 HP drinks and 50 does not), only
                // while a potion is equipped and the use-item UI is on screen; the tap always
                // names potion 0.
                if ((int)me._CharData._HP < me._CharData._PassiveData._MaxHP / 2 && me._CharData._Equip_Potion.Count > 0 && game.Shows("MainUIMgr/_UseItemMgr"))
                    game.Run("tap MainUIMgr/_UseItemMgr UsePotion 0");
            }
            // Arrow is asked again before each command, so the steering follows targets that move
            // between presses.
            for (int k = 0; k < 10; k++)
            {
                string key = Arrow();
                game.Run(key == null ? "wait 0.03" : "key " + key);
            }
        }
    }

    static string Arrow()
    {
        MainSceneMgr m = MainSceneMgr.Singleton;
        if (m == null || m._MyChar == null)
            return null;
        Vector3 me = m._MyChar.position, to = me;
        float best = float.MaxValue;
        // While the map is cleared and the boss is not, the finish portal is the goal; otherwise
        // it is the nearest monster that still exists and is not dead, found by keeping the
        // smallest distance seen so far.
        if ((bool)m._MapClear && !(bool)m._BossClear)
            to = m.GetFinishPotal().position;
        else
            foreach (Transform t in m._MonsterList)
                if (t != null && !t.GetComponent<Unit>()._IsDie && (t.position - me).magnitude < best)
                {
                    best = (t.position - me).magnitude;
                    to = t.position;
                }
        // With no live monster, to stays at the player's own position, so v is zero and null comes
        // back, the same as within 0.3 units of the goal.
        Vector3 v = to - me;
        if (v.magnitude < 0.3f)
            return null;
        // The larger of |x| and |z| picks the axis and its sign picks one of four key codes; y is
        // ignored and a tie goes to z, so v = (1, 0, -1) gives the key for negative z.
        if (Math.Abs(v.x) > Math.Abs(v.z))
            return v.x > 0 ? "275" : "276";
        return v.z > 0 ? "273" : "274";
    }

    [Fact]
    public void AFirstStagePlayedFromTheLobbyIsClearedAndPaid()
    {
        using (GameRun game = new GameRun())
        {
            ToWorldMap(game);
            // The Hard tab lists the 1001 stages and hides the normal Stage_1_1_1; switching back
            // to Normal and on to theme 2 shows that theme's stages.
            game.Run("tap StageListUI(Clone) TouchThemeLevelBtn Hard", "wait 1");
            Assert.True(game.Shows("Stage_1001_1_1"));
            Assert.True(game.Shows("Stage_1001_2_1"));
            Assert.False(game.Shows("Stage_1_1_1"));
            game.Run("tap StageListUI(Clone) TouchThemeLevelBtn Normal", "tap StageListUI(Clone) TouchThemeBtn 2", "wait 1");
            Assert.True(game.Shows("Stage_2_0_1"));
            // In theme 1 only the first stage is open: it has no lock marker while Stage_1_2_1
            // shows one.
            game.Run("tap StageListUI(Clone) TouchThemeBtn 1", "wait 1");
            Assert.False(game.Shows("Stage_1_1_1/_Lock"));
            Assert.True(game.Shows("Stage_1_2_1/_Lock"));
            // Potions and coin are read before the stage so the checks after it can measure what
            // the battle used and paid.
            CharData me = MyUtil.GetCurrentCharData();
            int potions = me._Equip_Potion.Count;
            long coin = UserMgr.Singleton._Coin;

            game.Run("tap Stage_1_1_1 TouchBtn", "wait 3");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.Equal("Stage_1_1_1", (string)MainSceneMgr._StageData._StageCodeList[0]);
            Assert.Equal(2, MainSceneMgr.Singleton._MonsterList.Count);
            // Without the speed-up package the button only raises an alert and the time scale
            // stays at 1, so Fight plays at normal speed.
            game.Run("tap MainUIMgr TouchSpeedUpBtn SpeedUpType_2/1");
            Assert.Equal("Speed-up needs its package.", Alert());
            Assert.Equal(1f, Time.timeScale);

            // Fight stops once the clear screen shows, within 300 counted seconds; the assertion
            // after it fails if the stage was not cleared in time.
            Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            Assert.True(game.Shows("StageClearUI(Clone)"));
            Assert.False(game.Shows("StageClearUI(Clone)/_LevelUpEffect"));
            Assert.Equal(1, MainSceneMgr._StageData._CurrentIndex);
            // A smaller potion count shows at least one was drunk; coin is checked with >= because
            // at least 100 must be paid on top of what was there.
            Assert.True(me._Equip_Potion.Count < potions);
            Assert.True(UserMgr.Singleton._Coin >= coin + 100);
            Assert.Equal(20, (int)me._Exp);
            Assert.Equal(1, Count("Item_000020"));
            // The clear opens Stage_1_2_1, makes it the newest stage, shows the reward screen and
            // puts a message holding Item_000031 in the mailbox.
            Assert.Contains("Stage_1_2_1", UserMgr.Singleton._OpenStageList.ConvertAll(x => (string)x));
            Assert.Equal("Stage_1_2_1", (string)UserMgr.Singleton._NewStageCode);
            Assert.True(game.Shows("StageClearRewardUI(Clone)"));
            Assert.Contains(UserMgr.Singleton._MessageList, x => x._ItemData._ItemCode == "Item_000031");

            // Back in the lobby the stage code list is emptied; Stage_1_3_1 is still closed, so
            // its tap brings up no loop-play prompt.
            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            Assert.Empty(MainSceneMgr._StageData._StageCodeList);
            game.Run(StageList);
            game.Run("tap Stage_1_3_1/Btn TouchBtn", "wait 1");
            Assert.False(game.Shows("CheckLoopPlay(Clone)"));
        }
    }

    [Fact]
    public void DeathInATooHardStageEndsInGameOverAndTheLobby()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            for (int i = 0; i < 9; i++)
                game.Run("tap CustomData/_CheatUI StageClear");
            game.Run(StageList);

            // The tenth stage is tapped after nine panel clears; it warns first, TouchGoOn
            // accepts, and closing the loop-play prompt starts a single play.
            game.Run("tap Stage_1_10_1 TouchBtn", "wait 1", "tap WarningStageUI(Clone) TouchGoOn", "wait 1", "tap CheckLoopPlay(Clone) DestroyUI", "wait 3");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            // The character fights until it dies; reaching GameOver ends Fight, with 200 counted
            // seconds as the limit.
            Fight(game, () => UnityHost.CurrentScene == "GameOver", 200);
            Assert.Equal("GameOver", UnityHost.CurrentScene);
            game.Run("wait 2");
            Assert.True(game.Shows("GameOverMgr/_UI"));
            // A lost stage pays none of the Item_000020 that a clear gives.
            Assert.Equal(0, Count("Item_000020"));

            game.Run("tap GameOverMgr GotoLobby", "wait 3");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
        }
    }

    [Fact]
    public void WalkingAwayFromTheFightRunsOutTheStageTimer()
    {
        using (GameRun game = new GameRun())
        {
            ToWorldMap(game);
            game.Run("tap Stage_1_1_1 TouchBtn", "wait 3");
            // 450 left-arrow presses walk away from the monsters without killing any, and the
            // timer has not run out yet.
            for (int i = 0; i < 450; i++)
                game.Run("key LeftArrow");
            Assert.False(game.Shows("TimeOverUI(Clone)"));
            // 110 seconds of waiting run out the stage timer; the monsters are still there and the
            // player is put in safe mode.
            game.Run("wait 110");
            Assert.True(game.Shows("TimeOverUI(Clone)"));
            Assert.NotEmpty(MainSceneMgr.Singleton._MonsterList);
            Assert.True(MainSceneMgr.Singleton._MyChar.GetComponent<Player>()._SafeMode);

            game.Run("tap TimeOverUI(Clone) GotoLobby", "wait 2");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            // A timed-out stage does not count as cleared, so the newest stage stays Stage_1_1_1.
            Assert.Equal("Stage_1_1_1", (string)UserMgr.Singleton._NewStageCode);
        }
    }

    // Loop play, and the level up: 20 experience a clear, so the fifth clear reaches Lv.2.
    [Fact]
    public void ALoopOnAClearedStageReplaysItWithAutoPlayUntilALevelUp()
    {
        using (GameRun game = new GameRun())
        {
            ToWorldMap(game);
            game.Run("tap Stage_1_1_1 TouchBtn", "wait 3");
            Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3");
            // _LoopAdventure reads -1 while no loop runs; the first clear by hand opens
            // Stage_1_2_1.
            Assert.Equal(-1, (int)MainSceneMgr._LoopAdventure);
            Assert.Equal("Stage_1_2_1", (string)UserMgr.Singleton._NewStageCode);

            game.Run(StageList);
            // A second tap on the cleared stage offers loop play; SetLoopPlay starts it with 9
            // plays left after the one now loading.
            game.Run("tap Stage_1_1_1 TouchBtn", "wait 1", "tap CheckLoopPlay(Clone) SetLoopPlay", "wait 3");
            Assert.Equal(9, (int)MainSceneMgr._LoopAdventure);
            Assert.False(game.Shows("_AutoPlayUI/Hide"));
            // Turning auto play on activates the player's AI object, which then fights without
            // Fight steering it.
            game.Run("tap MainUIMgr TouchAutoPlayBtn ON");
            Assert.True(MainSceneMgr.Singleton._MyChar.GetComponent<Player>()._AI.gameObject.activeSelf);
            long coin = UserMgr.Singleton._Coin;
            for (int i = 0; i < 300 && !game.Shows("StageClearUI(Clone)"); i++)
                game.Run("wait 1");
            Assert.True(game.Shows("StageClearUI(Clone)"));
            Assert.True(UserMgr.Singleton._Coin >= coin + 100);
            // The WaitLoopPlay marker shows the next play pending; eight seconds later it has
            // started with the counter at 8, at stage index 0 and with the AI still on.
            Assert.True(game.Shows("_AdventureRewardUI/WaitLoopPlay"));

            game.Run("wait 8");
            Assert.Equal(8, (int)MainSceneMgr._LoopAdventure);
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.Equal(0, MainSceneMgr._StageData._CurrentIndex);
            Assert.True(MainSceneMgr.Singleton._MyChar.GetComponent<Player>()._AI.gameObject.activeSelf);

            // The other plays of the ten run on by themselves, whichever door the players walk into, until the loop button is back;
            // the fifth clear levels up.
            CharData c = MyUtil.GetCurrentCharData();
            long cash = UserMgr.Singleton._Cash;
            List<string> log = new List<string>();
            Action<string> h = log.Add;
            // The handler joins a static event, so finally removes it even when an assertion fails
            // and no later run writes into log; any line starting with Error during the loop fails
            // the check after it.
            UnityHost.Log += h;
            try
            {
                for (int i = 0; i < 600 && !game.Shows("LevelUp_UI"); i++)
                    game.Run("wait 1");
                Assert.Equal(2, (int)c._Level);
                Assert.Equal(0, (int)c._Exp);
                Assert.True(game.Shows("StageClearUI(Clone)/_LevelUpEffect"));
                Assert.Equal("Lv.1", Label("LevelUp_UI/_LevelUpInfo/Before"));
                Assert.Equal("100", Label("LevelUp_UI/_LevelUpInfo/Coin"));
                // The level up pays one cash, and the level-up screen shows the level before it
                // and a coin reward of 100.
                Assert.Equal(cash + 1, (long)UserMgr.Singleton._Cash);
                game.Run("tap LevelUp_UI DestroyUI");
                // Closing the level-up screen lets the loop go on; up to 1500 waits cover the
                // plays left until the LoopPlay button comes back with the counter at 0.
                for (int i = 0; i < 1500 && !game.Shows("_AdventureRewardUI/LoopPlay"); i++)
                    game.Run("wait 1");
            }
            finally { UnityHost.Log -= h; }
            Assert.DoesNotContain(log, l => l.StartsWith("Error"));
            Assert.Equal(0, (int)MainSceneMgr._LoopAdventure);
            Assert.True(game.Shows("StageClearUI(Clone)/_AdventureRewardUI/LoopPlay"));
            // Leaving for the lobby sets the counter back to -1.
            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            Assert.Equal(-1, (int)MainSceneMgr._LoopAdventure);

            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI ShowLevelUpInfoUI");
            Assert.Equal("Lv.2", Label("_LevelUpInfoUI/_CurrentLvLabel"));
            Assert.Equal("Lv.3", Label("_LevelUpInfoUI/_List/LevelUpInfoSlot[1]/_Level"));
            Assert.False(game.Shows("_LevelUpInfoUI/_List/LevelUpInfoSlot[0]/_LockIcon"));
            Assert.True(game.Shows("_LevelUpInfoUI/_List/LevelUpInfoSlot[1]/_LockIcon"));
        }
    }

    // Sweep tickets from the developer panel: the item browser mails them, the mailbox takes them.
    static void GetTickets(GameRun game)
    {
        game.Run("tap CustomData/_CheatUI ShowGetItemUI", "wait 1");
        // Three ChangeItemType taps switch the item type, then up to 40 UP taps step until the
        // shown code is Item_000510 or the limit is hit; MakeManyItem mails a batch and
        // AllGetMessage takes all the mail, which the caller then checks as 100 tickets.
        for (int i = 0; i < 3; i++)
            game.Run("tap TestGetItemUI(Clone) ChangeItemType", "wait 1");
        for (int i = 0; i < 40 && UnityHost.Find("TestGetItemUI(Clone)").GetComponent<TestGetItemUI>()._CheckItemCode.text != "Item_000510"; i++)
            game.Run("tap TestGetItemUI(Clone) ChangeNum UP", "wait 0.5");
        game.Run("tap TestGetItemUI(Clone) MakeManyItem", "tap TestGetItemUI(Clone) DestroyUI", "tap MainBtn ShowMyMessageUI", "wait 2", "tap MessageUI(Clone) AllGetMessage", "wait 1");
    }

    [Fact]
    public void ASweepOfAClearedStageSpendsATicketAndPaysWithoutABattle()
    {
        using (GameRun game = Lobby(nick: "Hero").WithPanel())
        {
            game.Run("tap CustomData/_CheatUI StageClear");
            game.Run(StageList);
            StageListUI list = UnityHost.Find("StageListUI(Clone)").GetComponent<StageListUI>();
            // With no tickets the sweep switch is refused with an alert and stays off; the alert
            // is closed before the tickets are fetched.
            game.Run("tap StageListUI(Clone) TouchAutoPlayKey");
            Assert.Equal("You have no sweep tickets.", Alert());
            Assert.False(list._UseAutoPlayKey);
            game.Run("wait 1", "tap Alert_UI(Clone)/Close OnClick");

            GetTickets(game);
            Assert.Equal(100, Count("Item_000510"));
            game.Run("tap StageListUI(Clone) TouchAutoPlayKey");
            Assert.True(list._UseAutoPlayKey);
            // With the switch on, a stage tap sweeps instead of starting a battle; Stage_1_1_1 is
            // refused and no ticket is spent.
            game.Run("tap Stage_1_1_1 TouchBtn");
            Assert.Equal("Clear this stage once before sweeping it.", Alert());
            Assert.Equal(100, Count("Item_000510"));

            long coin = UserMgr.Singleton._Coin;
            // The sweep stays in the lobby, shows its result UI and costs one ticket, paying
            // experience, coin in a range and one Item_000020 as a battle clear would.
            game.Run("tap Stage_1_2_1 TouchBtn", "wait 2");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            Assert.True(game.Shows("AutoPlayUI(Clone)"));
            Assert.Equal(99, Count("Item_000510"));
            Assert.Equal(20, (int)MyUtil.GetCurrentCharData()._Exp);
            Assert.InRange(UserMgr.Singleton._Coin - coin, 72, 145);
            Assert.Equal(1, Count("Item_000020"));
        }
    }

    [Fact]
    public void TheEventCutPlaysOnceBeforeItsStageAndIsRecorded()
    {
        using (GameRun game = Lobby(nick: "Hero").WithPanel())
        {
            game.Run("tap CustomData/_CheatUI StageClear");
            game.Run(StageList);
            // Closing the loop prompt starts a single play, and this first visit loads the event
            // cut instead of the theme map.
            game.Run("tap Stage_1_2_1 TouchBtn", "wait 1", "tap CheckLoopPlay(Clone) DestroyUI", "wait 3");
            Assert.True(game.Shows("Event_Cut_01(Clone)"));
            Assert.False(game.Shows("Theme_01_01(Clone)"));

            // The player walks to the box that sets the cut off.
            Transform box = UnityHost.Find("Event_Cut_01(Clone)/_Box_0").transform;
            // Each step presses one arrow toward the box on the larger axis as Arrow does (ties go
            // to z), until the box turns inactive or 600 presses pass.
            for (int i = 0; i < 600 && box.gameObject.activeSelf; i++)
            {
                Vector3 v = box.position - MainSceneMgr.Singleton._MyChar.position;
                game.Run(Math.Abs(v.x) > Math.Abs(v.z) ? (v.x > 0 ? "key RightArrow" : "key LeftArrow") : (v.z > 0 ? "key UpArrow" : "key DownArrow"));
            }
            // 30 seconds let the cut finish; it is then recorded in _EventCodeList and the theme
            // map loads with its two monsters.
            game.Run("wait 30");
            Assert.Contains("Event_Cut_01", UserMgr.Singleton._EventCodeList.ConvertAll(x => (string)x));
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.True(game.Shows("Theme_01_01(Clone)"));
            Assert.Equal(2, MainSceneMgr.Singleton._MonsterList.Count);
        }
    }
}
