using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Blacksmith jobs: crafting, smith level, enchant, reforge, revalue, evolution.
public class BlackSmithTests
{
    /// <summary>
    /// Codes of the three materials the jobs consume, read only through Count to compare holdings
    /// before and after a job.
    /// </summary>
    const string BP = "Item_000020", Stones = "Item_000031", Catalysts = "Item_000040";

    // Title → guest login → lobby (+10000 coin), then items the developer panel sends to the mailbox, all
    // taken from it. Each batch: item type steps (Weapon, Shield, Accessori, Item, Crystal), code steps up,
    // then MakeManyItem (100 mails) or MakeItem (one).
    static GameRun Start(params (int type, int up, bool many)[] batches)
    {
        // GetMoney is tapped once per run, and later tests compare coin against a fixed 13000 on
        // that basis.
        GameRun game = Lobby().WithPanel();
        game.Run("tap CustomData/_CheatUI GetMoney", "tap CustomData/_CheatUI ShowGetItemUI", "wait 1");
        // The panel is destroyed only after this loop, so each batch starts from whatever type and
        // code the previous batch left selected on it; a batch with zero type steps keeps the
        // previous type.
        foreach ((int type, int up, bool many) in batches)
        {
            for (int i = 0; i < type; i++)
                game.Run("tap TestGetItemUI ChangeItemType", "wait 1");
            for (int i = 0; i < up; i++)
                game.Run("tap TestGetItemUI ChangeNum TestGetItemUI(Clone)/UP", "wait 1");
            game.Run(many ? "tap TestGetItemUI MakeManyItem" : "tap TestGetItemUI MakeItem");
        }
        // All mail is collected before entering the blacksmith, so every made item is in the
        // inventory by the time the scene check runs; the waits give the mailbox and the scene
        // switch time to finish.
        game.Run("tap TestGetItemUI DestroyUI", "tap MainBtn ShowMyMessageUI", "wait 3", "tap MessageUI AllGetMessage", "wait 1",
            "tap MainBtn TouchBlackSmithBtn", "wait 5");
        Assert.Equal("BlackSmithScene", UnityHost.CurrentScene);
        return game;
    }

    /// <summary>
    /// Skips equipped copies, so the result can be handed to the smith or selected freely;
    /// List.Find gives null when no unequipped copy exists, and callers reading _UniqueId would
    /// then throw.
    /// </summary>
    static InventoryData Item(string code)
    {
        return UserMgr.Singleton._Inventory.Find(x => x._ItemData._ItemCode == code && !MyUtil.CheckEquipItem(x._UniqueId));
    }

    /// <summary>
    /// Null once no item has that id, which the evolution test uses to prove the old item is gone.
    /// </summary>
    static ItemData Data(int uniqueId) { return MyUtil.GetItemDataWithUniqueID(uniqueId); }

    // The wired argument of a list's slot: the slot that shows the item of that unique id.
    static string Slot(string list, int uniqueId)
    {
        // Slot indexes count every child of _ItemList, while Find's "[n]" counts only active
        // children of that name, so the path matches only when all slots are active
        // ItemSlot(Clone) objects; for example, the third slot becomes "ItemSlot(Clone)[2]".
        Transform items = UnityHost.Find(list + "/_ItemList").transform;
        for (int i = 0; i < items.childCount; i++)
            if (items.GetChild(i).GetComponentInChildren<ItemIcon>()._UniqueID == uniqueId)
                return list + "/_ItemList/ItemSlot(Clone)[" + i + "]";
        return null;
    }

    static void Select(GameRun game, string list, int uniqueId)
    {
        // The slot path is passed as the tap's argument, and Tap resolves a GameObject or
        // component parameter through Find, so the slot must be active when the tap runs.
        game.Run("tap " + list + " TouchItem " + Slot(list, uniqueId), "tap " + list + " TouchSelectItemBtn", "wait 1");
    }

    // EnchantUI list → detail, catalysts held for the given time (one each 0.2 s), EnchantStart.
    static void Enchant(GameRun game, int uniqueId, float catalystSeconds)
    {
        Select(game, "EnchantUI(Clone)", uniqueId);
        // Zero seconds skips the hold entirely, so no catalyst is spent; 0.3 s yields two
        // catalysts, as the enchant test's label check shows.
        if (catalystSeconds > 0)
            game.Run("tap EnchantDetailUI(Clone) TouchStartCatalystBtn EnchantDetailUI(Clone)/UI/UP", "wait " + catalystSeconds, "tap EnchantDetailUI(Clone) TouchEndCatalystBtn");
        game.Run("tap EnchantDetailUI(Clone) EnchantStart", "wait 2");
    }

    [Fact]
    public void CraftingPaysCoinAndStonesAndMakesTheItem()
    {
        using (GameRun game = Start((3, 1, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/MakeItemUI", "wait 1");
            // One batch of 100 mails; the test expects 99 of the material held once the make
            // screen is open.
            Assert.Equal(99, Count(BP));
            MakeItemData recipe = UserMgr.Singleton._MakeItemData;
            // Cost, material need and stamina are read before the tap so each later check is an
            // exact difference.
            int cost = recipe._Cost, bp = recipe._MaxBP, stamina = UserMgr.Singleton._MyBlackSmith._Stamina;
            string code = recipe._ResultItemCode;
            long coin = Coins;
            int items = UserMgr.Singleton._Inventory.Count;
            game.Run("tap MakeItemUI TouchMakeItemBtn", "wait 4");
            Assert.Equal(coin - cost, Coins);
            Assert.Equal(99 - bp, Count(BP));
            Assert.Equal(items + 1, UserMgr.Singleton._Inventory.Count);
            // The new item is expected at the old count's index, the end of the list.
            Assert.Equal(code, (string)UserMgr.Singleton._Inventory[items]._ItemData._ItemCode);
            Assert.Equal(stamina - 1, (int)UserMgr.Singleton._MyBlackSmith._Stamina);
            // Crafting replaces the recipe object, so a second craft would not repeat the same
            // recipe.
            Assert.NotSame(recipe, UserMgr.Singleton._MakeItemData);
            Assert.Equal(1, PlayerPrefs.GetInt("FirstMake"));

            // A new list costs (resets + smith level) × 100 coin.
            recipe = UserMgr.Singleton._MakeItemData;
            game.Run("tap MakeItemUI ReOpenUI", "wait 1", "tap MakeItemUI ResetMakeItemList", "wait 1");
            // With no resets yet and the smith at level 1, the reset costs (0 + 1) × 100 = 100
            // coin on top of the craft.
            Assert.Equal(coin - cost - 100, Coins);
            Assert.Equal(1, (int)UserMgr.Singleton._MyBlackSmith._ResetMakeItemDataCount);
            Assert.NotSame(recipe, UserMgr.Singleton._MakeItemData);

            game.Run("tap MainBtn GoToLobby", "wait 5");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
        }
    }

    [Fact]
    public void CraftingIsRefusedOnAFullInventoryOrTooFewStones()
    {
        // The second batch of 100 mails fills every inventory slot, which the next line checks
        // before the craft is tried.
        using (GameRun game = Start((3, 1, true), (2, 0, true)))
        {
            Assert.Equal((int)UserMgr.Singleton._CurrentInventorySlotCount, UserMgr.Singleton._Inventory.Count);
            game.Run("tap MainBtn MakeUI UI/BlackSmith/MakeItemUI", "wait 1", "tap MakeItemUI TouchMakeItemBtn", "wait 4");
            Assert.NotNull(game.TakeAlert());
            // The refusal takes neither coin nor material.
            Assert.Equal(13000, Coins);
            Assert.Equal(99, Count(BP));
        }
        // With no batches no materials are held, so the craft is refused and the recipe object
        // stays the same.
        using (GameRun game = Start())
        {
            MakeItemData recipe = UserMgr.Singleton._MakeItemData;
            game.Run("tap MainBtn MakeUI UI/BlackSmith/MakeItemUI", "wait 1", "tap MakeItemUI TouchMakeItemBtn", "wait 4");
            Assert.NotNull(game.TakeAlert());
            Assert.Equal(13000, Coins);
            Assert.Same(recipe, UserMgr.Singleton._MakeItemData);
        }
    }

    [Fact]
    public void HandingOverTenItemsLevelsTheSmithUp()
    {
        const string List = "BlackSmithEquipmentListUI(Clone)";
        using (GameRun game = Start((0, 2, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/MakeItemUI", "wait 1", "tap MakeItemUI ShowEquipmentItemList", "wait 1");
            // Eleven taps, one over the cap: the eleventh raises the alert and the list keeps ten
            // ids.
            for (int i = 0; i < 11; i++)
                game.Run("tap " + List + " TouchItem " + List + "/_ItemList/ItemSlot(Clone)[" + i + "]");
            List<int> ids = UnityHost.Find(List).GetComponent<BlackSmithInfoUI>()._UniqueIDList;
            Assert.Equal(10, ids.Count);
            Assert.Equal("You can select up to 10 items.", game.TakeAlert());
            // Each Weapon_000003 of the panel (ATK 80) is worth 6 exp (80 x 0.8 / 10, cut): nine reach Lv.2 (50 exp),
            // the smith's last, and the tenth is kept.
            int items = UserMgr.Singleton._Inventory.Count;
            game.Run("tap " + List + " SendStart", "wait 1");
            Assert.Equal(items - 9, UserMgr.Singleton._Inventory.Count);
            Assert.Equal(2, (int)UserMgr.Singleton._MyBlackSmith._Level);
            // Leftover after the level-up: 9 × 6 = 54 exp, minus the 50 needed, carries 4 into
            // level 2.
            Assert.Equal(9 * 6 - 50, (int)UserMgr.Singleton._MyBlackSmith._CurrentMaxExp);
            Assert.Equal(100, (int)UserMgr.Singleton._MyBlackSmith._MaxExp);
            Assert.False(game.Shows(List));
        }
    }

    [Fact]
    public void TheSmithRefusesAnEquippedItemAndAnEmptyHandOver()
    {
        const string List = "BlackSmithEquipmentListUI(Clone)";
        using (GameRun game = Start((3, 1, true)))
        {
            // Crafts an item and equips it, then reopens the hand-over list so the equipped item
            // shows in it.
            game.Run("tap MainBtn MakeUI UI/BlackSmith/MakeItemUI", "wait 1", "tap MakeItemUI TouchMakeItemBtn", "wait 4", "tap MakeItemUI NowEquipItem", "wait 1",
                "tap MainBtn MakeUI UI/BlackSmith/MakeItemUI", "wait 1", "tap MakeItemUI ShowEquipmentItemList", "wait 1");
            // The first equipped item of the current character, whose slot the next tap targets.
            int equipped = MyUtil.GetCurrentCharData()._Equip_Item[0]._UniqueId;
            game.Run("tap " + List + " TouchItem " + Slot(List, equipped));
            Assert.NotNull(game.TakeAlert());
            Assert.Empty(UnityHost.Find(List).GetComponent<BlackSmithInfoUI>()._UniqueIDList);
            int items = UserMgr.Singleton._Inventory.Count;
            // With nothing selected the hand-over is refused: no item leaves the inventory and the
            // smith gains no exp.
            game.Run("tap " + List + " SendStart", "wait 1");
            Assert.NotNull(game.TakeAlert());
            Assert.Equal(items, UserMgr.Singleton._Inventory.Count);
            Assert.Equal(0, (int)UserMgr.Singleton._MyBlackSmith._CurrentMaxExp);
        }
    }

    [Fact]
    public void EnchantWithCatalystsRaisesTheItemByOne()
    {
        using (GameRun game = Start((3, 3, true), (0, 2, true), (2, 2, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/EnchantUI", "wait 1");
            int weapon = Item("Weapon_000003")._UniqueId;
            Select(game, "EnchantUI(Clone)", weapon);
            // Held 0.3 s, one catalyst per 0.2 s, which gives two; with two the label shows a
            // 100.0% chance, so this enchant cannot fail.
            game.Run("tap EnchantDetailUI(Clone) TouchStartCatalystBtn EnchantDetailUI(Clone)/UI/UP", "wait 0.3", "tap EnchantDetailUI(Clone) TouchEndCatalystBtn");
            Assert.Equal("2", UnityHost.Find("EnchantDetailUI(Clone)/UI/_CatalystCountLabel").GetComponent<UILabel>().text);
            Assert.Equal("100.0%", UnityHost.Find("EnchantDetailUI(Clone)/UI/_EnchantPercentLabel").GetComponent<UILabel>().text);
            int stoneCost = int.Parse(UnityHost.Find("EnchantDetailUI(Clone)/UI/_CostStoneLabel").GetComponent<UILabel>().text);
            // The coin label carries thousands separators, which are removed before parsing.
            int coinCost = int.Parse(UnityHost.Find("EnchantDetailUI(Clone)/UI/_CostCoinLabel").GetComponent<UILabel>().text.Replace(",", ""));
            Assert.Equal(3, stoneCost);
            Assert.True(coinCost > 0);
            int atk = Data(weapon)._EnchantATK;
            // A second tap during the effect starts no second enchant.
            game.Run("tap EnchantDetailUI(Clone) EnchantStart", "tap EnchantDetailUI(Clone) EnchantStart", "wait 2");
            Assert.Equal(1, (int)Data(weapon)._EnchantCount);
            Assert.True(Data(weapon)._EnchantATK > atk);
            Assert.Equal(13000 - coinCost, Coins);
            Assert.Equal(100 - stoneCost, Count(Stones));
            // Two catalysts were held from the 100 mailed, leaving 98.
            Assert.Equal(98, Count(Catalysts));
            Assert.True(game.Shows("EnchantDetailUI(Clone)/_EnchantSuccessUI"));
            game.Run("tap EnchantDetailUI(Clone)/_EnchantSuccessUI Done", "tap EnchantDetailUI(Clone) DestroyUI", "wait 1");
            Assert.True(game.Shows("EnchantUI(Clone)"));
        }
    }

    [Fact]
    public void FailureCostsOnlyStonesAndTheMaximumClosesTheScreen()
    {
        using (GameRun game = Start((3, 3, true), (0, 2, true), (2, 0, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/EnchantUI", "wait 1");
            int weapon = Item("Weapon_000001")._UniqueId, failures = 0;
            // Enchanting without catalysts can fail at random; the loop runs until the item
            // reaches the maximum enchant count, checking each outcome on the way.
            while (Data(weapon)._EnchantCount < MyUtil.GetMaxEnchantCount())
            {
                int stones = Count(Stones), catalysts = Count(Catalysts), enchant = Data(weapon)._EnchantCount;
                Enchant(game, weapon, 0);
                if (game.Shows("EnchantDetailUI(Clone)/_EnchantFailUI"))
                {
                    failures++;
                    Assert.Equal(enchant, (int)Data(weapon)._EnchantCount);
                    Assert.Equal(catalysts, Count(Catalysts));
                    // A failure costs enchant × 2 + 1 stones and nothing else: 1 stone at +0, 5 at
                    // +2.
                    Assert.Equal(stones - (enchant * 2 + 1), Count(Stones));
                }
                else
                    Assert.Equal(enchant + 1, (int)Data(weapon)._EnchantCount);
                game.Run("tap EnchantDetailUI(Clone) DestroyUI", "wait 1");
            }
            // The test relies on at least one failure occurring before the maximum is reached.
            Assert.True(failures > 0);
            Select(game, "EnchantUI(Clone)", weapon);
            // At the maximum, selecting the item raises an alert instead of opening the detail
            // screen.
            Assert.NotNull(game.TakeAlert());
            Assert.False(game.Shows("EnchantDetailUI(Clone)"));
        }
        // Three stones are needed for a level 3 weapon; one is too few.
        using (GameRun game = Start((3, 3, false), (2, 2, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/EnchantUI", "wait 1");
            int weapon = Item("Weapon_000003")._UniqueId;
            Enchant(game, weapon, 0);
            Assert.NotNull(game.TakeAlert());
            Assert.Equal(0, (int)Data(weapon)._EnchantCount);
            // The single mailed stone is still held, and no coin was taken.
            Assert.Equal(1, Count(Stones));
            Assert.Equal(13000, Coins);
        }
    }

    [Fact]
    public void ReforgeSetsTheCrystalsPassiveInTheSlot()
    {
        const string List = "ReforgeUI(Clone)";
        using (GameRun game = Start((4, 0, false), (1, 0, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/Reforge/ReforgeUI", "wait 1");
            // Level 1 items have no crystal slot.
            Select(game, List, Item("Weapon_000001")._UniqueId);
            Assert.NotNull(game.TakeAlert());
            Assert.False(game.Shows("ReforgeSelectItemUI(Clone)"));
        }
        using (GameRun game = Start((4, 0, false), (1, 2, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/Reforge/ReforgeUI", "wait 1");
            int weapon = Item("Weapon_000003")._UniqueId;
            Select(game, List, weapon);
            // Taps the first crystal slot, picks the one listed crystal, and starts the reforge.
            game.Run("tap ReforgeSelectItemUI(Clone) TouchSlotBtn ReforgeSelectItemUI(Clone)/_Slot_1/0", "wait 1",
                "tap CrystalListUI(Clone) TouchItem CrystalListUI(Clone)/_ItemList/ItemSlot(Clone)", "tap CrystalListUI(Clone) TouchStartBtn", "wait 1");
            AdditivePassive passive = Data(weapon)._AdditivePassive[0];
            Assert.Equal("Crystal_010101", (string)passive._ItemCode);
            // The passive's ATK bonus is rolled, so only its range is checked.
            Assert.InRange((int)passive._Passive._IncATK, 5, 10);
            // The crystal is consumed, and the reforge costs 500 coin.
            Assert.Equal(0, Count("Crystal_010101"));
            Assert.Equal(13000 - 500, Coins);
            game.Run("tap ReforgeEventUI(Clone) DestroyUI", "wait 1");
            Assert.True(game.Shows(List));
            Assert.False(game.Shows("CrystalListUI(Clone)"));
        }
    }

    [Fact]
    public void RevalueRerollsTheBaseStatsForCash()
    {
        using (GameRun game = Start((3, 3, true), (0, 2, true), (2, 2, true)))
        {
            // A +1 weapon: its enchant bonus stays a tenth of the re-rolled base ATK.
            int weapon = Item("Weapon_000003")._UniqueId;
            game.Run("tap MainBtn MakeUI UI/BlackSmith/EnchantUI", "wait 1");
            // The 0.3 s hold guarantees the +1, so the enchant bonus exists before the re-roll.
            Enchant(game, weapon, 0.3f);
            game.Run("tap EnchantDetailUI(Clone) DestroyUI", "wait 1", "tap MainBtn MakeUI UI/BlackSmith/RevalueUI", "wait 1");
            int atk = Data(weapon)._PassiveData._ATK;
            Select(game, "RevalueUI(Clone)", weapon);
            // A second tap while the re-roll plays is ignored: one payment, one re-roll.
            game.Run("tap RevalueDetailUI(Clone) TouchStartBtn", "wait 1", "tap RevalueDetailUI(Clone) TouchStartBtn", "wait 3");
            Assert.NotEqual(atk, (int)Data(weapon)._PassiveData._ATK);
            // Integer division: a re-rolled base ATK of 87 would give an enchant ATK of 8.
            Assert.Equal((int)Data(weapon)._PassiveData._ATK / 10, (int)Data(weapon)._EnchantATK);
            // Each paid re-roll costs 3 cash.
            Assert.Equal(100 - 3, (int)UserMgr.Singleton._Cash);

            // Tapped on until the cash runs out: the last tap is refused and opens the shop prompt.
            while (UserMgr.Singleton._Cash >= 3)
                game.Run("tap RevalueDetailUI(Clone) TouchStartBtn", "wait 2.1");
            atk = Data(weapon)._PassiveData._ATK;
            game.Run("tap RevalueDetailUI(Clone) TouchStartBtn", "wait 3");
            Assert.True(game.Shows("GotoShopUI(Clone)"));
            Assert.Equal(1, (int)UserMgr.Singleton._Cash);
            // The refused tap leaves the stats unchanged.
            Assert.Equal(atk, (int)Data(weapon)._PassiveData._ATK);
        }
    }

    [Fact]
    public void EvolutionReplacesTheItemWithTheNextOne()
    {
        using (GameRun game = Start((3, 3, true), (0, 2, true), (2, 0, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/EnchantUI", "wait 1");
            int weapon = Item("Weapon_000001")._UniqueId;
            // A 0.5 s hold spends catalysts, so the +1 succeeds before the evolution is tried.
            Enchant(game, weapon, 0.5f);
            Assert.Equal(1, (int)Data(weapon)._EnchantCount);
            int stones = Count(Stones), catalysts = Count(Catalysts), items = UserMgr.Singleton._Inventory.Count;
            long coin = Coins;
            game.Run("tap EnchantDetailUI(Clone) DestroyUI", "wait 1", "tap EnchantUI(Clone)/Close OnClick", "tap MainBtn MakeUI UI/BlackSmith/Evolution/EvolutionUI", "wait 1");
            Select(game, "EvolutionUI(Clone)", weapon);
            game.Run("tap EvolutionDetailUI(Clone) StartEvolution", "wait 8");
            Assert.Null(Data(weapon));
            Assert.Equal(1, Count("Weapon_000002"));
            // The old item is replaced by the next one, so the inventory size stays the same.
            Assert.Equal(items, UserMgr.Singleton._Inventory.Count);
            // Evolution costs 1000 coin, five stones and one catalyst.
            Assert.Equal(coin - 1000, Coins);
            Assert.Equal(stones - 5, Count(Stones));
            Assert.Equal(catalysts - 1, Count(Catalysts));
            game.Run("tap EvolutionDetailUI(Clone) DestroyUI", "wait 1");
            Assert.True(game.Shows("EvolutionUI(Clone)"));
            game.Run("tap EvolutionUI(Clone)/Close OnClick");
            Assert.False(game.Shows("EvolutionUI(Clone)"));
        }
    }

    [Fact]
    public void EvolutionNeedsTheEnchantAndBothMaterials()
    {
        using (GameRun game = Start((3, 3, false), (2, 0, true)))
        {
            game.Run("tap MainBtn MakeUI UI/BlackSmith/Evolution/EvolutionUI", "wait 1", "tap EvolutionUI(Clone) ShowEvolInfoUI");
            // The info panel has a line for each level of the Evolution table, each with its enchant need.
            Transform info = UnityHost.Find("EvolutionUI(Clone)/InfoUI/UI").transform;
            // Three levels in the Evolution table, hence three lines in each column.
            Assert.Equal(3, info.Find("LvInfo").childCount);
            Assert.Equal(3, info.Find("EnchantInfo").childCount);
            Assert.All(info.GetComponentsInChildren<UILabel>(), l => Assert.NotEqual("", l.text));
            Assert.DoesNotContain(info.GetComponentsInChildren<UILabel>(), l => l.text == "Coming Soon");
            game.Run("wait 1", "tap EvolutionUI(Clone)/InfoUI/Close OnClick");
            Assert.False(game.Shows("EvolutionUI(Clone)/InfoUI"));
            int weapon = Item("Weapon_000001")._UniqueId;
            Select(game, "EvolutionUI(Clone)", weapon);
            // A +0 item is refused before the detail screen opens.
            Assert.Equal("Enchant this item to +1 first.", game.TakeAlert());
            Assert.False(game.Shows("EvolutionDetailUI(Clone)"));

            // +1 costs the one stone; five are needed to evolve.
            game.Run("tap MainBtn MakeUI UI/BlackSmith/EnchantUI", "wait 1");
            // The enchant spends the only stone the single mail gave, so none are left for the
            // evolution.
            Enchant(game, weapon, 0);
            Assert.Equal(1, (int)Data(weapon)._EnchantCount);
            game.Run("tap EnchantDetailUI(Clone) DestroyUI", "wait 1", "tap EnchantUI(Clone)/Close OnClick", "tap MainBtn MakeUI UI/BlackSmith/Evolution/EvolutionUI", "wait 1");
            Select(game, "EvolutionUI(Clone)", weapon);
            long coin = Coins;
            game.Run("tap EvolutionDetailUI(Clone) StartEvolution", "wait 8");
            // The evolution is refused for lack of stones: the item stays +1 and no coin is taken.
            Assert.NotNull(game.TakeAlert());
            Assert.Equal(1, (int)Data(weapon)._EnchantCount);
            Assert.Equal(coin, Coins);
        }
    }
}
