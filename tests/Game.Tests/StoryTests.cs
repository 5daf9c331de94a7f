/*
 * Checks the lobby's story and tutorial flow through scripted taps on GameRun. Stage clears from
 * the developer panel open later themes and locked menus. Story pages and tutorials record their
 * event codes, and a delivery stage refuses the sweep. StageClear taps the panel's cheat once per
 * clear, and Codes copies the event codes as strings so tests can use Contains.
 * StageListUI._ThemeCode is static, which is why one test resets it before opening the stage list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Story, tutorials and feature locks (the event cut is in BattleTests); the sweep on a delivery stage.
public class StoryTests
{
    /// <summary>
    /// Each tap clears one stage through the developer panel, so the tests that call this open
    /// their run WithPanel(); ten clears reach theme 2, and two clears reach stage 1-2.
    /// </summary>
    static void StageClear(GameRun game, int times)
    {
        for (int i = 0; i < times; i++)
            game.Run("tap CustomData/_CheatUI StageClear");
    }

    static List<string> Codes { get { return UserMgr.Singleton._EventCodeList.ConvertAll(x => (string)x); } }

    [Fact]
    public void TheStoryBeforeAThemesFirstStageIsRecordedThenTheStageStarts()
    {
        using (GameRun game = Lobby(nick: "Hero").WithPanel())
        {
            StageClear(game, 10);
            StageListUI._ThemeCode = string.Empty; // a delivery taken in an earlier test of this process leaves its theme
            game.Run(StageList);
            // The first stage of theme 2 carries a story marker, while the next stage is still
            // locked.
            Assert.True(game.Shows("Stage_2_1_1/_NormalUI/Story"));
            Assert.True(game.Shows("Stage_2_2_1/_Lock"));
            // The warning is accepted and the loop-play prompt is closed; the story code is
            // recorded as soon as the story opens.
            game.Run("tap Stage_2_1_1 TouchBtn", "wait 1", "tap WarningStageUI(Clone) TouchGoOn", "wait 1", "tap CheckLoopPlay(Clone) DestroyUI", "wait 1");
            Assert.Contains("Story_Stage_2_1_1", Codes);
            Assert.Equal("[000000]The forest ahead is full of slimes.", Label("Story_UI(Clone)/_TextLabel"));

            game.Run("tap Story_UI(Clone) TouchBtn", "wait 1");
            Assert.Equal("[000000][ff6f6f]I am ready.", Label("Story_UI(Clone)/_TextLabel"));
            // The story runs in the lobby; only the tap after its last page loads MainScene with
            // the chosen stage.
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            game.Run("tap Story_UI(Clone) TouchBtn", "wait 3");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.Equal("Stage_2_1_1", (string)MainSceneMgr._StageData._StageCodeList[0]);
        }
    }

    [Fact]
    public void TheLobbyTutorialsRecordTheirCodesWhenDone()
    {
        using (GameRun game = Lobby(nick: "Hero"))
        {
            // The first tutorial shows until the world map is opened, which records Tutorial_01.
            Assert.True(game.Shows("LobbyBtn/Tutorial_01/UI"));
            Assert.DoesNotContain("Tutorial_01", Codes);
            game.Run(WorldMap);
            Assert.Contains("Tutorial_01", Codes);
            Assert.False(game.Shows("LobbyBtn/Tutorial_01/UI"));

            Assert.True(game.Shows("EquipPotionUI(Clone)/Tutorial_02/UI/Here/DestroyBtn"));
            // The second tutorial sits on the potion loadout screen and is recorded when it is
            // closed.
            game.Run("tap EquipPotionUI(Clone)/Tutorial_02 DestroyUI");
            Assert.Contains("Tutorial_02", Codes);
            Assert.False(game.Shows("EquipPotionUI(Clone)/Tutorial_02/UI"));
        }
    }

    [Fact]
    public void ALockedMenuSaysWhatToClearFirstUntilItOpens()
    {
        using (GameRun game = Lobby(nick: "Hero").WithPanel())
        {
            game.Run("tap PotalBtn TouchLock");
            // TakeAlert gives the alert text after its wait, or null when no alert opened.
            Assert.Equal("Clear stage 1-2 first.", game.TakeAlert("wait 0.1"));
            StageClear(game, 2);
            game.Run("tap PotalBtn TouchLock");
            // After two clears, the lock tap raises no alert.
            Assert.Null(game.TakeAlert("wait 0.1"));

            game.Run("tap MainBtn GoToLobby", "wait 5");
            Assert.False(game.Shows("PotalBtn/UI"));
            Assert.Contains("Unlock_Potal", Codes);
            // Re-entering the lobby hides the lock, records Unlock_Potal and announces the portal.
            Assert.Equal("The portal is open.", game.TakeAlert("wait 0.1"));

            game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5", "tap Evolution TouchLock");
            // The Evolution lock depends on the blacksmith's level, not on stage clears, so it
            // stays closed and records nothing.
            Assert.Equal("The blacksmith must reach level 2 first.", game.TakeAlert("wait 0.1"));
            Assert.True(game.Shows("Evolution/UI"));
            Assert.DoesNotContain("Unlock_Evolution", Codes);
        }
    }

    [Fact]
    public void ASweepOnADeliveryStageIsRefused()
    {
        using (GameRun game = Lobby(nick: "Hero").WithPanel())
        {
            // Sweep tickets from the developer panel's item browser, by mail.
            game.Run("tap CustomData/_CheatUI ShowGetItemUI", "wait 1");
            for (int i = 0; i < 3; i++)
                game.Run("tap TestGetItemUI(Clone) ChangeItemType", "wait 1");
            // Three type changes reach the list that holds Item_000510, then the number is stepped
            // up at most 40 times until the code field shows it.
            for (int i = 0; i < 40 && UnityHost.Find("TestGetItemUI(Clone)").GetComponent<TestGetItemUI>()._CheckItemCode.text != "Item_000510"; i++)
                game.Run("tap TestGetItemUI(Clone) ChangeNum UP", "wait 0.5");
            // The item arrives by mail, so all mail is taken to put the tickets into the
            // inventory.
            game.Run("tap TestGetItemUI(Clone) MakeItem", "tap TestGetItemUI(Clone) DestroyUI", "tap MainBtn ShowMyMessageUI", "wait 2", "tap MessageUI(Clone) AllGetMessage", "wait 1");
            int tickets = MyUtil.GetItemCountFromInventory("Item_000510");
            Assert.True(tickets > 0);

            game.Run(QuestBoard, "tap DeliverySlot(Clone) TouchSlot", "tap DetailDeliveryPageUI(Clone) TouchAccept", "wait 1",
                "tap StartDeliveryUI(Clone) TouchGotoDelivery", "wait 1",
                "tap EquipPotionUI(Clone) AutoEquipHpPotion", "tap EquipPotionUI(Clone) StartStory", "wait 1",
                "tap StageListUI(Clone) TouchAutoPlayKey");
            // The stage is read from the accepted delivery rather than fixed in the test.
            string stage = UserMgr.Singleton._MyDeliveryData._DeliveryList[0]._StageCode;
            game.Run("tap " + stage + " TouchBtn", "wait 1");
            // With the sweep key on, the delivery stage refuses: the tickets are kept, no
            // auto-play screen opens and the game stays in the lobby.
            Assert.Equal("Sweep tickets cannot be used on this stage.", game.TakeAlert("wait 0.1"));
            Assert.Equal(tickets, MyUtil.GetItemCountFromInventory("Item_000510"));
            Assert.False(game.Shows("AutoPlayUI(Clone)"));
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
        }
    }
}
