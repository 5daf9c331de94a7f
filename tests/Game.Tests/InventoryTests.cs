/*
 * Exercises the inventory and blacksmith screens end to end through GameRun commands, each test
 * from a fresh lobby. Tests that need more than the starting items open the developer panel with
 * WithPanel, mail items with Mail and take them in with TakeMailAndOpenInventory. Item finds an
 * inventory entry by code and optional buff points, and Slot turns an entry's unique id into the
 * path of the active inventory slot showing it, which the tap commands need. Checks read counts,
 * coin and cash from UserMgr and MyUtil, labels and shown objects from the scene, and the written
 * profile through Saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Inventory, consumables, equipment buff, merge and synthesis, destroy and sell.
// Items come as the developer panel gives them: TestGetItemUI mails them, the mailbox hands them over.
public class InventoryTests
{
    // The developer panel: steps to the item code, then mails one item (or 100 with MakeManyItem).
    static void Mail(GameRun game, string code, string make = "MakeItem")
    {
        game.Run("tap CustomData/_CheatUI ShowGetItemUI", "wait 0.5");
        // The prefix before the first underscore sets how many ChangeItemType taps are made:
        // "Item_000101" gives "Item", index 3, so three taps; a prefix not in the list gives -1
        // and no taps.
        int type = Array.IndexOf(new[] { "Weapon", "Shield", "Accessori", "Item", "Crystal" }, code.Split('_')[0]);
        for (int i = 0; i < type; i++)
            game.Run("tap TestGetItemUI ChangeItemType", "wait 0.5");
        // UP is tapped until the shown code matches or 30 taps pass; a code never reached mails
        // whatever is shown at that point.
        for (int i = 0; i < 30 && Label("TestGetItemUI/_CheckItemCode") != code; i++)
            game.Run("tap TestGetItemUI ChangeNum TestGetItemUI/UP", "wait 0.5");
        game.Run("tap TestGetItemUI " + make, "tap TestGetItemUI DestroyUI", "wait 0.5");
    }

    static void TakeMailAndOpenInventory(GameRun game)
    {
        // AllGetMessage moves every mailed item into the inventory before it opens, so Slot and
        // Count can find them.
        game.Run("tap MainBtn ShowMyMessageUI", "wait 1", "tap MessageUI AllGetMessage", "tap MainBtn ShowMyInventory", "wait 1");
    }

    static InventoryData Item(string code, int buff = -1)
    {
        // buff -1 matches any buff points; First throws when no entry matches, which fails the
        // test at that call.
        return UserMgr.Singleton._Inventory.First(x => (string)x._ItemData._ItemCode == code && (buff < 0 || (int)x._ItemData._BuffPoint == buff));
    }

    // The inventory slot (path) showing the item with this unique id.
    static string Slot(int uniqueId)
    {
        Transform list = UnityHost.Find("MyInventory_UI/_ItemList").transform;
        // Only active children are searched; when none shows the id the result is null and a tap
        // built from it ends in an empty path.
        for (int i = 0; i < list.childCount; i++)
            if (list.GetChild(i).gameObject.activeSelf && list.GetChild(i).GetComponentInChildren<ItemIcon>()._UniqueID == uniqueId)
                return "MyInventory_UI/_ItemList/" + list.GetChild(i).name;
        return null;
    }

    /// <summary>
    /// With several entries of one code this is the first in the inventory list.
    /// </summary>
    static string Slot(string code) { return Slot((int)Item(code)._UniqueId); }

    [Fact]
    public void InventoryShowsSortsEquipsUnlocksSlotsAndSavesOnClose()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn ShowMyInventory", "wait 1");
            // The fresh profile shows two slots, one of them the starting weapon.
            Assert.Equal(2, UnityHost.Find("MyInventory_UI/_ItemList").transform.childCount);
            string weapon = Slot("Weapon_000001");

            // Sorting to consumables dims the weapon's icon and moves its slot to index 1 rather
            // than removing it.
            game.Run("tap MyInventory_UI ItemSort MyInventory_UI/_TitleBtn/Consume");
            Assert.True(UnityHost.Find(weapon + "/ItemIcon").GetComponent<ItemIcon>()._HalfHideOn);
            Assert.Equal(1, UnityHost.Find(weapon).transform.GetSiblingIndex());

            game.Run("tap MyInventory_UI ItemSort MyInventory_UI/_TitleBtn/All", "tap MyInventory_UI TouchItem " + weapon);
            Assert.True(game.Shows("MyInventory_UI/_DetailUI"));
            game.Run("tap MyInventory_UI EquipItem");
            Assert.Equal((int)Item("Weapon_000001")._UniqueId, (int)UserMgr.Singleton._CharList[0]._Equip_Item[0]._UniqueId);
            Assert.True(game.Shows(weapon + "/ItemIcon/Equip"));

            game.Run("tap MyInventory_UI TouchItem " + weapon, "tap MyInventory_UI UnEquipItem");
            Assert.Empty(UserMgr.Singleton._CharList[0]._Equip_Item);

            // Unlocking a slot raises the count to 33 for 19 cash, the label then shows 20 as the
            // next cost, and the new count is not in the save yet.
            game.Run("tap ItemSlotUnLock UnlockItemSlot", "wait 1");
            Assert.Equal(33, (int)UserMgr.Singleton._CurrentInventorySlotCount);
            Assert.Equal(100 - 19, (long)UserMgr.Singleton._Cash);
            Assert.Equal("20", Label("ItemSlotUnLock/_CostLabel"));
            Assert.DoesNotContain("\"_CurrentInventorySlotCount\":33", Saved());

            // Going to the blacksmith writes the save, which then holds the new count.
            game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5");
            Assert.Contains("\"_CurrentInventorySlotCount\":33", Saved());
        }
    }

    [Fact]
    public void UsingBagsTicketsAndBoxesGrantsTheirContentsAndTakesOne()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            foreach (string code in new[] { "Item_000101", "Item_000201", "Item_000301", "Item_000401" })
                Mail(game, code);
            TakeMailAndOpenInventory(game);

            foreach (string code in new[] { "Item_000101", "Item_000201", "Item_000301", "Item_000401" })
            {
                // Each item is touched, used and confirmed in UseUI, is used up, and the GetItemUI
                // reward view appears.
                game.Run("tap MyInventory_UI TouchItem " + Slot(code), "tap MyInventory_UI UseItem", "wait 0.5", "tap UseUI UseItem", "wait 0.5");
                Assert.Equal(0, Count(code));
                Assert.True(game.Shows("GetItemUI"));
            }
            // Together they paid 1000 coin on top of 3000, 10 cash on top of 100, one sweep
            // ticket, and a weapon beside the starting one.
            Assert.Equal(3000 + 1000, Coins);
            Assert.Equal(100 + 10, (long)UserMgr.Singleton._Cash);
            Assert.Equal(1, Count("Item_000510"));
            Assert.Equal(2, Count("Weapon_000001"));
        }
    }

    [Fact]
    public void BuffFillsTheItemsPointsForCoinAndRemembersAutoBuff()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            Mail(game, "Item_000401");
            TakeMailAndOpenInventory(game);
            game.Run("tap MyInventory_UI TouchItem " + Slot("Item_000401"), "tap MyInventory_UI UseItem", "wait 0.5", "tap UseUI UseItem", "wait 0.5");
            // The box gives a new weapon with 0 buff points; its unique id is kept so later steps
            // find this copy rather than the starting weapon.
            InventoryData fresh = Item("Weapon_000001", 0);

            game.Run("tap MyInventory_UI TouchItem " + Slot((int)fresh._UniqueId), "tap MyInventory_UI EquipItem");
            game.Run("tap MyInventory_UI TouchItem " + Slot((int)fresh._UniqueId), "tap MyInventory_UI ShowBuffUI", "wait 0.5");
            // The cost is read from the label before buffing so the coin check matches whatever
            // price is shown.
            string cost = Label("BuffUI/_CostLabel");
            // SetAutoItemBuff before StartBuff stores AutoBuff as 1; the buff fills the points to
            // 100 and closes BuffUI.
            game.Run("tap BuffUI SetAutoItemBuff", "tap BuffUI StartBuff", "wait 0.5");

            Assert.Equal(100, (int)MyUtil.GetInventoryDataWithUniqueID((int)fresh._UniqueId)._ItemData._BuffPoint);
            Assert.Equal(3000 - long.Parse(cost), Coins);
            Assert.Equal(1, PlayerPrefs.GetInt("AutoBuff"));
            Assert.False(game.Shows("BuffUI"));

            // A battle run wears the points down (11 to 20 a run); some are left, so auto buff waits.
            game.Run(StageList, "tap Stage_1_1_1 TouchBtn", "wait 3");
            BattleTests.Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            game.Run("wait 1");
            Assert.InRange((int)MyUtil.GetInventoryDataWithUniqueID((int)fresh._UniqueId)._ItemData._BuffPoint, 80, 89);
        }
    }

    [Fact]
    public void MergeTurnsPiecesIntoTheirResultAndSynthesisJoinsTwoCrystals()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            Mail(game, "Item_000032", "MakeManyItem");
            Mail(game, "Crystal_010101");
            Mail(game, "Crystal_010101");
            TakeMailAndOpenInventory(game);

            game.Run("tap MyInventory_UI TouchItem " + Slot("Item_000032"), "tap MyInventory_UI ShowMergeItemUI", "wait 0.5");
            // Two plus taps raise the merge count to 3; each merge takes 5 pieces and 100 coin, so
            // 100 − 15 = 85 pieces, 3 Item_000031 and 3000 − 300 = 2700 coin remain.
            game.Run("tap MergeItemUI MergeCountPlus", "tap MergeItemUI MergeCountPlus", "tap MergeItemUI StartMerge", "wait 3");
            Assert.Equal(100 - 3 * 5, Count("Item_000032"));
            Assert.Equal(3, Count("Item_000031"));
            Assert.Equal(3000 - 3 * 100, Coins);

            game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5", "tap MainBtn MakeUI UI/BlackSmith/Synthesis/SynthesisUI", "wait 0.5");
            // Each round touches the list's first ItemSlot and selects it, putting both crystals
            // in; the start panel then shows a cost of 500.
            for (int i = 0; i < 2; i++)
                game.Run("tap SynthesisUI TouchItem SynthesisUI/_ItemList/ItemSlot", "tap SynthesisUI TouchSelectItemBtn");
            Assert.Equal("500", Label("SynthesisUI/_StartUI/UI/Cost"));
            // Two Crystal_010101 become one Crystal_010102, and coin drops by 500 more to 2200.
            game.Run("tap SynthesisUI StartSynthesis", "wait 4");
            Assert.Equal(0, Count("Crystal_010101"));
            Assert.Equal(1, Count("Crystal_010102"));
            Assert.Equal(3000 - 300 - 500, Coins);
            Assert.True(game.Shows("SynthesisUI/_ResultUI"));
        }
    }

    [Fact]
    public void SellDestroyAndBatchDestroyPayCoinAndStones()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            Mail(game, "Weapon_000001");
            Mail(game, "Weapon_000001");
            Mail(game, "Weapon_000001");
            TakeMailAndOpenInventory(game);

            // Item_000001 is not mailed here; seven PlusCount taps leave the label at 5, all of
            // them, and selling them pays 10 coin each.
            game.Run("tap MyInventory_UI TouchItem " + Slot("Item_000001"), "tap MyInventory_UI ShowSellUI", "wait 0.5");
            for (int i = 0; i < 7; i++)
                game.Run("tap SellUI PlusCount");
            Assert.Equal("5", Label("SellUI/_SellItemCountLabel_0"));
            game.Run("tap SellUI SellItem", "wait 0.5");
            Assert.Equal(0, Count("Item_000001"));
            Assert.Equal(3000 + 5 * 10, Coins);

            game.Run("tap MyInventory_UI TouchItem " + Slot("Weapon_000001"), "tap MyInventory_UI ShowDestroyUI", "wait 0.5");
            // Destroying one weapon of four (one starting, three mailed) leaves 3 and gives one
            // Item_000031.
            game.Run("tap DestroyItemUI ShowInfoUI", "tap DestroyItemUI DestroyItemStart", "wait 1.5");
            Assert.Equal(3, Count("Weapon_000001"));
            Assert.Equal(1, Count("Item_000031"));

            game.Run("tap MyInventory_UI TouchDestroyModeBtn", "wait 0.5");
            // ToList fixes the two entries before any tap; each tap marks that copy for the batch.
            foreach (InventoryData weapon in UserMgr.Singleton._Inventory.Where(x => (string)x._ItemData._ItemCode == "Weapon_000001").Take(2).ToList())
                game.Run("tap MyInventory_UI TouchItem " + Slot((int)weapon._UniqueId));
            // The batch destroys both marked weapons, leaving 1 and adding one Item_000031 each, 3
            // in all.
            game.Run("tap MyInventory_UI StartBatchDestroyItem", "wait 3");
            Assert.Equal(1, Count("Weapon_000001"));
            Assert.Equal(3, Count("Item_000031"));
            Assert.True(game.Shows("BatchDestroyUI/_SuccessUI"));
            game.Run("tap BatchDestroyUI HideSuccessUI", "tap BatchDestroyUI DestroyUI", "wait 0.5");
            Assert.False(game.Shows("BatchDestroyUI"));
        }
    }

    [Fact]
    public void BatchDestroyRefusesSortingAndStartsUnmarked()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn ShowMyInventory", "wait 1", "tap MyInventory_UI TouchDestroyModeBtn", "wait 0.5");
            string weapon = Slot("Weapon_000001");
            // In destroy mode sorting is refused with an alert and the weapon stays undimmed.
            game.Run("tap MyInventory_UI ItemSort MyInventory_UI/_TitleBtn/Consume");
            Assert.Equal("Finish the batch destroy first.", Alert());
            Assert.False(UnityHost.Find(weapon + "/ItemIcon").GetComponent<ItemIcon>()._HalfHideOn);

            // Leaving the mode clears the marks, so the next batch starts unmarked.
            game.Run("tap MyInventory_UI TouchItem " + weapon, "tap MyInventory_UI TouchDestroyModeBtn", "tap MyInventory_UI TouchDestroyModeBtn");
            // Slot is looked up again after the mode change; a single entry in the batch list
            // shows the earlier mark was dropped and this tap added one.
            game.Run("tap MyInventory_UI TouchItem " + Slot("Weapon_000001"));
            Assert.Single(UnityHost.Find("MyInventory_UI").GetComponent<MyInventoryUI>()._BatchDestroyList);
        }
    }

    [Fact]
    public void AFullInventoryKeepsTheBoxUnopened()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            Mail(game, "Item_000401");
            Mail(game, "Weapon_000001", "MakeManyItem");
            game.Run("tap MainBtn ShowMyMessageUI", "wait 1");
            // The weapon batch arrives as separate messages; 28 single takes fill the inventory
            // until no empty slot is left.
            for (int i = 0; i < 28; i++)
                game.Run("tap MessageSlot TouchGetBtn");
            game.Run("tap MainBtn ShowMyInventory", "wait 1");
            Assert.Equal(0, MyUtil.GetInventoryEmptySlot());

            // The box stays unopened with an alert, and the weapon count is unchanged.
            game.Run("tap MyInventory_UI TouchItem " + Slot("Item_000401"), "tap MyInventory_UI UseItem", "wait 0.5", "tap UseUI UseItem");
            Assert.Equal("The inventory is full.", Alert());
            Assert.Equal(1, Count("Item_000401"));
            Assert.Equal(28, Count("Weapon_000001"));
        }
    }

    [Fact]
    public void BuffWithoutEnoughCoinOpensTheShopPromptAndBuffsNothing()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            Mail(game, "Item_000401");
            TakeMailAndOpenInventory(game);
            game.Run("tap MyInventory_UI TouchItem " + Slot("Item_000401"), "tap MyInventory_UI UseItem", "wait 0.5", "tap UseUI UseItem", "wait 0.5");
            int fresh = (int)Item("Weapon_000001", 0)._UniqueId;
            // One copy has 0 buff points and one has 100; the loop buffs the 100 copy again and
            // again, up to 40 times while coin is at least 100, to drain the coin.
            int buffed = (int)Item("Weapon_000001", 100)._UniqueId;
            for (int i = 0; i < 40 && Coins >= 100; i++)
                game.Run("tap MyInventory_UI TouchItem " + Slot(buffed), "tap MyInventory_UI ShowBuffUI", "tap BuffUI StartBuff", "wait 0.1");
            long coin = Coins;

            game.Run("tap MyInventory_UI TouchItem " + Slot(fresh), "tap MyInventory_UI ShowBuffUI", "wait 0.1");
            // The fresh copy's shown cost is above the coin left; StartBuff then opens the shop
            // prompt and leaves the points at 0 and the coin as it was.
            Assert.True(coin < long.Parse(Label("BuffUI/_CostLabel")));
            game.Run("tap BuffUI StartBuff", "wait 0.1");
            Assert.True(game.Shows("GotoShopUI"));
            Assert.Equal(0, (int)MyUtil.GetInventoryDataWithUniqueID(fresh)._ItemData._BuffPoint);
            Assert.Equal(coin, Coins);
        }
    }

    [Fact]
    public void TooFewPiecesOrCrystalsOfTwoLevelsAreRefused()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            Mail(game, "Item_000032");
            Mail(game, "Crystal_010101");
            Mail(game, "Crystal_010102");
            TakeMailAndOpenInventory(game);
            // One piece is too few for a merge: an alert, and the piece and the 3000 coin stay.
            game.Run("tap MyInventory_UI TouchItem " + Slot("Item_000032"), "tap MyInventory_UI ShowMergeItemUI", "wait 0.5", "tap MergeItemUI StartMerge");
            Assert.Equal("Not enough items.", Alert());
            Assert.Equal(1, Count("Item_000032"));
            Assert.Equal(3000, Coins);

            game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5", "tap MainBtn MakeUI UI/BlackSmith/Synthesis/SynthesisUI", "wait 0.5");
            game.Run("tap SynthesisUI TouchItem SynthesisUI/_ItemList/ItemSlot", "tap SynthesisUI TouchSelectItemBtn");
            // The second select holds a crystal of the other level, so it is refused and only the
            // first crystal sits in the pipe, out of the inventory count.
            game.Run("tap SynthesisUI TouchItem SynthesisUI/_ItemList/ItemSlot", "tap SynthesisUI TouchSelectItemBtn");
            Assert.Equal("Only crystals of one level can be joined.", Alert());
            Assert.Equal(1, Count("Crystal_010101") + Count("Crystal_010102"));
            Assert.False(game.Shows("SynthesisUI/_StartUI"));
            // A tap on the filled pipe slot gives its crystal back.
            game.Run("tap SynthesisUI/0 TouchPipeSlot SynthesisUI/0");
            Assert.Equal(2, Count("Crystal_010101") + Count("Crystal_010102"));
        }
    }

    [Fact]
    public void AnEquippedItemIsNeitherDestroyedNorBatchSelected()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn ShowMyInventory", "wait 1");
            string weapon = Slot("Weapon_000001");
            // The weapon is equipped, touched again and sent to destroy; an alert refuses it and
            // no DestroyItemUI opens.
            game.Run("tap MyInventory_UI TouchItem " + weapon, "tap MyInventory_UI EquipItem", "tap MyInventory_UI TouchItem " + weapon, "tap MyInventory_UI ShowDestroyUI");
            Assert.Equal("Equipped items cannot be destroyed.", Alert());
            Assert.False(game.Shows("DestroyItemUI"));

            // In batch mode a tap on the worn weapon adds nothing to the list, and the weapon
            // stays.
            game.Run("tap MyInventory_UI TouchDestroyModeBtn", "tap MyInventory_UI TouchItem " + weapon);
            Assert.Empty(UnityHost.Find("MyInventory_UI").GetComponent<MyInventoryUI>()._BatchDestroyList);
            Assert.Equal(1, Count("Weapon_000001"));
        }
    }
}
