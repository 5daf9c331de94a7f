/*
 * Plays the quest-side features through GameRun scripts and checks both the UI and UserMgr state.
 * Covered are the delivery board (accepting, paid reset, giving up, playing every delivery and the
 * completion bonus), the daily quest with its reload, potion goal and crystal finish,
 * achievements, the equipment and monster books, and the mailbox. The property helpers read
 * UserMgr.Singleton on every access, so Cash and Deliveries reflect the state after the last
 * command. PlayDelivery drives a delivery stage by looking at what is on screen each round, and
 * leaves the combat parts to BattleTests.Fight.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Deliveries, daily quest, achievements, books, mailbox.
public class QuestTests
{
    /// <summary>
    /// Read anew on each access, so a value stored in a local is the snapshot to compare against
    /// later.
    /// </summary>
    static int Cash { get { return (int)UserMgr.Singleton._Cash; } }

    /// <summary>
    /// ToArray copies the list of references, so an array taken earlier keeps the old entries after
    /// a reset replaces them. The DeliveryData objects themselves are shared.
    /// </summary>
    static DeliveryData[] Deliveries { get { return UserMgr.Singleton._MyDeliveryData._DeliveryList.ToArray(); } }

    /// <summary>
    /// Sums _Count over every message holding itemCode; 0 if there is none. For example, two
    /// messages of 50 give 100.
    /// </summary>
    static int Mail(string itemCode)
    {
        return UserMgr.Singleton._MessageList.Where(m => m._ItemData._ItemCode == itemCode).Sum(m => (int)m._Count);
    }

    // A delivery stage as a player plays it: reads the heroes' story through, fights, and once the
    // delivery starts walks to the leader hero.
    static void PlayDelivery(GameRun game)
    {
        // Bounded at 100 rounds; each round handles whatever is showing and the loop stops as soon
        // as StageClearUI appears.
        for (int i = 0; i < 100 && !game.Shows("StageClearUI(Clone)"); i++)
        {
            // Read each round and checked for null before its fields are used.
            MainSceneMgr m = MainSceneMgr.Singleton;
            // Story first: StartTalk is tapped while the story UI shows.
            if (game.Shows("DeliveryStoryUI(Clone)"))
                game.Run("tap DeliveryStoryUI(Clone) StartTalk");
            else if (m != null && (bool)m._StartDelivery)
                for (int k = 0; k < 30; k++)
                {
                    // Offset from the player's character to the leader hero; each of the 30 steps
                    // either waits or presses one arrow.
                    Vector3 v = m._LeaderHero.transform.position - m._MyChar.position;
                    // Within 0.3 units it only waits. Otherwise it presses the arrow along the
                    // larger axis: (1.0, 0, -0.2) gives RightArrow and (0.1, 0, -0.5) gives
                    // DownArrow.
                    game.Run(v.magnitude < 0.3f ? "wait 0.03" : System.Math.Abs(v.x) > System.Math.Abs(v.z) ? (v.x > 0 ? "key RightArrow" : "key LeftArrow") : (v.z > 0 ? "key UpArrow" : "key DownArrow"));
                }
            else
                BattleTests.Fight(game, () => game.Shows("DeliveryStoryUI(Clone)") || (MainSceneMgr.Singleton != null && (bool)MainSceneMgr.Singleton._StartDelivery) || game.Shows("StageClearUI(Clone)"), 5);
        }
        // Gives the clear screen a second to fill its labels before the caller checks them.
        game.Run("wait 1");
    }

    [Fact]
    public void AcceptADeliveryAndEnterItsStage()
    {
        using (GameRun game = Lobby())
        {
            game.Run(QuestBoard);
            // The board shows as many slots as the config's _MaxDeliveryCount.
            Assert.Equal(MyUtil.GetConfigDB()._MaxDeliveryCount, UnityHost.Find("DeliveryBoard_UI(Clone)/_QuestListGrid").transform.childCount);
            DeliveryData first = Deliveries[0];
            // The first slot's label is the first delivery's coin reward formatted with "n0".
            Assert.Equal(first._RewardCoin.ToString("n0"), Label("DeliverySlot(Clone)/_RewardCoinLabel"));

            game.Run("tap DeliverySlot(Clone) TouchSlot", "tap DetailDeliveryPageUI(Clone) TouchAccept", "wait 1");
            Assert.True(first._Accept);
            // From the accept, the path runs through StartDeliveryUI, potion equipping and the
            // story to the stage button named by _StageCode.
            game.Run("tap StartDeliveryUI(Clone) TouchGotoDelivery", "wait 1",
                     "tap EquipPotionUI(Clone) AutoEquipHpPotion", "tap EquipPotionUI(Clone) StartStory", "wait 1",
                     "tap " + first._StageCode + " TouchBtn");
            // The stage carries the very DeliveryData that was accepted, not a copy.
            Assert.Equal(StageMode.Delivery, MainSceneMgr._StageData._StageMode);
            Assert.Same(first, MainSceneMgr._StageData._DeliveryData);
            // The stage loads through the NextMap scene first; MainScene follows after a short
            // wait.
            Assert.Equal("NextMap", UnityHost.CurrentScene);
            game.Run("wait 0.05");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
        }
    }

    [Fact]
    public void BonusNewListAndGivingUp()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // The panel's experience makes a hero strong enough for the deliveries.
            game.Run(Nick());
            game.Run("tap CustomData/_CheatUI CustomBtn");
            // Read once; the checks below rely on this same MyDeliveryData object staying in place
            // while its list changes.
            MyDeliveryData board = UserMgr.Singleton._MyDeliveryData;
            game.Run(QuestBoard);
            int cash = Cash;
            // Claiming the bonus before every delivery is cleared is refused, with cash and
            // _isDoneReward unchanged.
            game.Run("tap DeliveryBoard_UI(Clone) TouchCompleteBtn");
            Assert.Equal("Clear every delivery first.", Label("Alert_UI(Clone)/_TextLabel"));
            Assert.Equal(cash, Cash);
            Assert.False(board._isDoneReward);

            DeliveryData[] old = Deliveries;
            // A reset costs cost[0]. After one reset the label shows cost[0] + cost[1]; with costs
            // {10, 20} it would read "30".
            int[] cost = MyUtil.GetConfigDB()._Reset_Delivery_Value.ToArray();
            game.Run("tap DeliveryBoard_UI(Clone) ReloadDelivery", "wait 1");
            Assert.Equal(cash - cost[0], Cash);
            Assert.Equal(1, (int)board._ResetCount);
            // Intersect compares references, so no delivery from before the reset remains.
            Assert.Empty(Deliveries.Intersect(old));
            Assert.Equal((cost[0] + cost[1]).ToString("n0"), Label("DeliveryBoard_UI(Clone)/_CostLabel"));
            // A second reset opens GotoShopUI instead, and _ResetCount stays at 1.
            game.Run("tap DeliveryBoard_UI(Clone) ReloadDelivery", "wait 1");
            Assert.True(game.Shows("GotoShopUI(Clone)"));
            Assert.Equal(1, (int)board._ResetCount);

            // With a delivery accepted, opening the board shows CancelDeliveryUI in its place;
            // SetUnAccept then clears every accept.
            game.Run("tap DeliverySlot(Clone) TouchSlot", "tap DetailDeliveryPageUI(Clone) TouchAccept", "wait 1", QuestBoard);
            Assert.True(game.Shows("CancelDeliveryUI(Clone)"));
            Assert.False(game.Shows("DeliveryBoard_UI(Clone)"));
            game.Run("tap CancelDeliveryUI(Clone) SetUnAccept", "wait 1");
            Assert.DoesNotContain(Deliveries, d => d._Accept);

            // Each delivery played to its clear pays its coin and keys and is marked cleared.
            for (int i = 0; i < Deliveries.Length; i++)
            {
                long coin = UserMgr.Singleton._Coin;
                int keys = MyUtil.GetItemCountFromInventory("Item_000500");
                // The "[i]" suffix picks the i-th slot, so each pass accepts a different delivery.
                game.Run(QuestBoard, "tap DeliverySlot(Clone)[" + i + "] TouchSlot", "tap DetailDeliveryPageUI(Clone) TouchAccept", "wait 1");
                // Single also proves that exactly one delivery is accepted at a time.
                DeliveryData d = Deliveries.Single(x => x._Accept);
                game.Run("tap StartDeliveryUI(Clone) TouchGotoDelivery", "wait 1", "tap EquipPotionUI(Clone) AutoEquipHpPotion",
                         "tap EquipPotionUI(Clone) StartStory", "wait 1", "tap " + d._StageCode + " TouchBtn", "wait 3");
                PlayDelivery(game);
                Assert.True(d._Clear);
                Assert.False(d._Accept);
                Assert.Equal(d._RewardKey.ToString(), Label("StageClearUI(Clone)/_DeliveryRewardUI/GetKey"));
                Assert.Equal(MainSceneMgr._GetItemList.Count, UnityHost.Find("StageClearUI(Clone)/_DeliveryRewardUI/FindItemList/Grid").transform.childCount);
                // At least the reward coin, since coin dropped during the fight is added too; the
                // key count below must match exactly.
                Assert.True(UserMgr.Singleton._Coin >= coin + (int)d._RewardCoin);
                Assert.Equal(keys + (int)d._RewardKey, MyUtil.GetItemCountFromInventory("Item_000500"));
                game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3");
            }
            // After all deliveries are cleared, the bonus pays _RewardCash once, sets
            // _isDoneReward, hides the bonus object and marks the slots done.
            cash = Cash;
            game.Run(QuestBoard, "tap DeliveryBoard_UI(Clone) TouchCompleteBtn", "wait 1");
            Assert.Equal(cash + (int)board._RewardCash, Cash);
            Assert.True(board._isDoneReward);
            Assert.False(game.Shows("DeliveryBoard_UI(Clone)/DeliveryCompleteReward"));
            Assert.True(game.Shows("DeliverySlot(Clone)/_DoneIcon"));
        }
    }

    [Fact]
    public void ABoughtPotionQuestPaysExpAndMail()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI QuestUI", "wait 1");
            MyQuestData quest = UserMgr.Singleton._MyQuestData;
            // The label reads "(0/goal)" for a fresh quest.
            Assert.Equal("(0/" + (int)quest._Goal + ")", Label("QuestUI(Clone)/_UI/_CurrentValueLabel"));
            int exp = (int)MyUtil.GetCurrentCharData()._Exp;
            // Claiming before the goal changes nothing: same quest object, no completion, no exp
            // and no mail.
            game.Run("tap QuestUI(Clone) TouchGetRewardBtn");
            Assert.Same(quest, UserMgr.Singleton._MyQuestData);
            Assert.Equal(0, (int)quest._CompleteQuestCount);
            Assert.Equal(exp, (int)MyUtil.GetCurrentCharData()._Exp);
            Assert.Empty(UserMgr.Singleton._MessageList);

            // Reloads up to 50 times until the potion-buying quest comes up; the next check fails
            // if it never did.
            for (int i = 0; i < 50 && UserMgr.Singleton._MyQuestData._QuestCode != MyQuestCode.Buy_Item_01; i++)
                game.Run("tap QuestUI(Clone) TouchReload");
            quest = UserMgr.Singleton._MyQuestData;
            Assert.Equal(MyQuestCode.Buy_Item_01, quest._QuestCode);
            game.Run("tap QuestUI(Clone)/Close OnClick");
            Assert.False(game.Shows("QuestUI(Clone)"));

            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI(Clone) ShowPotionShopUI", "wait 1",
                     "tap PotionShopUI(Clone) ShowItemInfo PotionShopUI(Clone)/_ItemList/Item_000001");
            // Each purchase moves _CurrentValue up by one, so goal taps reach the goal exactly.
            for (int i = 0; i < (int)quest._Goal; i++)
                game.Run("tap PotionShopUI(Clone) TouchBuyBtn");
            Assert.Equal((int)quest._Goal, (int)quest._CurrentValue);

            game.Run("tap PotionShopUI(Clone)/Close OnClick", "tap ShopUI(Clone)/Close OnClick", "tap MainBtn MakeUI QuestUI", "wait 1",
                     "tap QuestUI(Clone) TouchGetRewardBtn", "wait 1");
            // The claim adds _RewardExp to the character and mails _RewardCount of the reward
            // item. It also counts one completion, resets progress and closes the UI.
            Assert.Equal(exp + (int)quest._RewardExp, (int)MyUtil.GetCurrentCharData()._Exp);
            Assert.Equal((int)quest._RewardCount, Mail(quest._RewardItemCode));
            Assert.Equal(1, (int)UserMgr.Singleton._MyQuestData._CompleteQuestCount);
            Assert.Equal(0, (int)UserMgr.Singleton._MyQuestData._CurrentValue);
            Assert.False(game.Shows("QuestUI(Clone)"));
            Assert.True(game.Shows("AutoHide_Alert"));
            // The auto-hide alert is gone two seconds later.
            game.Run("wait 2");
            Assert.False(game.Shows("AutoHide_Alert"));
        }
    }

    [Fact]
    public void FinishingWithCrystalsTakesTheirCostAndIsRefusedWithoutThem()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // Two coin bags of 50 crystals spend all 100.
            game.Run("tap MainBtn MakeUI UI/Lobby/Shop/CoinCrystalShopUI", "wait 1", "tap CoinCrystalShopUI ShowCoinList");
            // Each bag costs 50 crystals, so two bags bring the 100 starting crystals to 0.
            for (int i = 0; i < 2; i++)
                game.Run("tap CoinCrystalShopUI TouchSlot Coin_01", "tap SystemAlert_UI TouchDone", "wait 1");
            Assert.Equal(0, Cash);
            game.Run("tap CoinCrystalShopUI(Clone)/Close OnClick", "tap MainBtn MakeUI QuestUI", "wait 1");
            Assert.Equal("10", Label("QuestUI(Clone)/_UI/_CashCostLabel"));
            // Finishing for 10 crystals with none left opens GotoShopUI and completes nothing.
            game.Run("tap QuestUI(Clone) TouchCashDone", "wait 1");
            Assert.True(game.Shows("GotoShopUI(Clone)"));
            Assert.Equal(0, (int)UserMgr.Singleton._MyQuestData._CompleteQuestCount);
            Assert.Empty(UserMgr.Singleton._MessageList);

            MyQuestData quest = UserMgr.Singleton._MyQuestData;
            // With 100 crystals from the panel, the finish takes 10 and mails the reward.
            game.Run("tap GotoShopUI(Clone) DestroyUI", "tap CustomData/_CheatUI GetCrystal", "tap QuestUI(Clone) TouchCashDone", "wait 1");
            Assert.Equal(100 - 10, Cash);
            Assert.Equal(1, (int)UserMgr.Singleton._MyQuestData._CompleteQuestCount);
            Assert.Equal((int)quest._RewardCount, Mail(quest._RewardItemCode));
            Assert.False(game.Shows("QuestUI(Clone)"));
        }
    }

    [Fact]
    public void CoinAchievementPaysCashAndMovesToTheNextGoal()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            MyAchievementData coins = UserMgr.Singleton._AchievementList.Single(a => a._AchievementCode == "Achievement_10");
            // Reward and goal lists are indexed by level: index 0 pays level 1 and _Goal[1] is the
            // goal of level 2.
            List<int> reward = G2U._Achievement_DB.GetRow("Achievement_10")._Reward;
            int cash = Cash;
            game.Run("tap CustomData/_CheatUI GetMoney", "tap MainBtn MakeUI AchievementUI", "wait 1");
            // The achievement window lists 12 slots.
            Assert.Equal(12, UnityHost.Find("AchievementUI(Clone)/_Grid").transform.childCount);
            Assert.True(game.Shows("AchievementUI(Clone)/_Grid/AchievementSlot(Clone)/_RewardBtn"));
            // Claiming level 1 moves the achievement to level 2 with the next goal.
            game.Run("tap AchievementUI(Clone)/_Grid/AchievementSlot(Clone) TouchGetReward");
            Assert.Equal(cash + reward[0], Cash);
            Assert.Equal(2, (int)coins._Lv);
            Assert.Equal(G2U._Achievement_DB.GetRow("Achievement_10")._Goal[1], (long)coins._Goal);

            // A second GetMoney reaches the level-2 goal, and TouchAllDone claims it, moving to
            // level 3.
            game.Run("tap CustomData/_CheatUI GetMoney", "tap AchievementUI(Clone) TouchAllDone");
            Assert.Equal(cash + reward[0] + reward[1], Cash);
            Assert.Equal(3, (int)coins._Lv);
            game.Run("tap AchievementUI(Clone)/Close OnClick");
            Assert.False(game.Shows("AchievementUI(Clone)"));
        }
    }

    [Fact]
    public void NothingToClaimIsRefused()
    {
        using (GameRun game = Lobby())
        {
            int cash = Cash;
            // With nothing claimable the alert shows, cash is unchanged and every achievement
            // stays at level 1.
            game.Run("tap MainBtn MakeUI AchievementUI", "wait 1", "tap AchievementUI(Clone) TouchAllDone");
            Assert.Equal("No reward to take.", Label("Alert_UI(Clone)/_TextLabel"));
            Assert.Equal(cash, Cash);
            Assert.All(UserMgr.Singleton._AchievementList, a => Assert.Equal(1, (int)a._Lv));
        }
    }

    [Fact]
    public void BooksShowTheEquipmentOwnedAndTheMonstersMetInABattle()
    {
        using (GameRun game = Lobby())
        {
            game.Run(Nick());
            game.Run("tap MainBtn ShowMyInventory", "wait 1", "tap MyInventory_UI(Clone) ShowBookUI", "wait 2");
            // The book lists every weapon, shield and accessory; the counter shows 1 owned out of
            // that total.
            int all = UserMgr._AllWeaponList.Count + UserMgr._AllShieldList.Count + UserMgr._AllAccessoriList.Count;
            Assert.Equal(all, UnityHost.Find("EquipmentBookUI(Clone)/_List/_Grid").transform.childCount);
            Assert.Equal("[ff3333](1 / " + all + ")", Label("EquipmentBookUI(Clone)/_CurrentCount"));
            Transform grid = UnityHost.Find("EquipmentBookUI(Clone)/_List/_Grid").transform;
            // An owned slot shows its name; an unowned one shows "???".
            Assert.NotEqual("???", grid.GetChild(0).Find("_Name").GetComponent<UILabel>().text);
            Assert.Equal("???", grid.GetChild(1).Find("_Name").GetComponent<UILabel>().text);

            game.Run(StageList, "tap StageListUI(Clone) ShowMonsterBookUI", "wait 1");
            // Before any battle the monster book shows _NoSlot and an empty grid.
            Assert.True(game.Shows("MonsterBookUI(Clone)/_NoSlot"));
            Assert.Equal(0, UnityHost.Find("MonsterBookUI(Clone)/_Grid").transform.childCount);

            // After a battle the monsters met are listed, and a slot opens its detail.
            game.Run("tap Stage_1_1_1 TouchBtn", "wait 3");
            BattleTests.Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3", WorldMap, "tap EquipPotionUI(Clone) StartStory", "wait 1", "tap StageListUI(Clone) ShowMonsterBookUI", "wait 1");
            // Monsters met in the battle are stored by code, and the grid has one slot per entry.
            Assert.Contains("Slime_01", UserMgr.Singleton._MonsterBookList.ConvertAll(x => (string)x));
            Assert.Equal(UserMgr.Singleton._MonsterBookList.Count, UnityHost.Find("MonsterBookUI(Clone)/_Grid").transform.childCount);
            Assert.False(game.Shows("MonsterBookUI(Clone)/_NoSlot"));
            game.Run("tap MonsterBookUI(Clone)/_Grid/MonsterBookSlot(Clone) TouchBtn", "wait 1");
            Assert.Equal(Label("MonsterBookSlot(Clone)/_NameLabel"), Label("MonsterBookUI(Clone)/_DetailUI/UI/Name"));
            // The detail lists where the monster was met, here "Stage 1-1".
            Assert.Equal("Stage 1-1", Label("MonsterBookUI(Clone)/_DetailUI/UI/List/Grid/MonsterBookDetailSlot(Clone)/StageCode"));
        }
    }

    [Fact]
    public void MailFromTheTestPanelMovesIntoTheInventoryAndStaysThereAfterQuitting()
    {
        // Not in a using block: this run ends through "quit", and the variable is then reused for
        // the second run.
        GameRun game = Lobby(nick: "Hero").WithPanel();
        // Makes one Weapon_000001 mail through the test panel; it runs twice.
        string[] mail = { "tap CustomData/_CheatUI ShowGetItemUI", "wait 1", "tap TestGetItemUI(Clone) MakeItem", "tap TestGetItemUI(Clone) DestroyUI" };
        game.Run(mail);
        Assert.Equal(1, Mail("Weapon_000001"));
        // Inventory count before any mail is taken.
        int bag = Count("Weapon_000001");

        game.Run("tap MainBtn ShowMyMessageUI", "wait 1");
        Assert.False(game.Shows("MessageUI(Clone)/UI/NoMessage"));
        // Taking the mail adds one to the inventory, empties the list and shows NoMessage.
        game.Run("tap MessageSlot(Clone) TouchGetBtn");
        Assert.Equal(bag + 1, Count("Weapon_000001"));
        Assert.Empty(UserMgr.Singleton._MessageList);
        Assert.True(game.Shows("MessageUI(Clone)/UI/NoMessage"));

        // Closed and opened again, the mailbox lists the mail that came in meanwhile; what is taken before quitting is kept.
        game.Run("tap MessageUI(Clone)/Close OnClick");
        Assert.False(game.Shows("MessageUI(Clone)"));
        // Mail made while the mailbox is closed is listed when it opens again.
        game.Run(mail);
        game.Run("tap MainBtn ShowMyMessageUI", "wait 1");
        Assert.True(game.Shows("MessageUI(Clone)/_List/MessageSlot(Clone)"));
        Assert.False(game.Shows("MessageUI(Clone)/UI/NoMessage"));
        // Takes all mail and quits; the second run on the same data shows both weapons and no mail
        // left, so the taking was saved.
        game.Run("tap MessageUI(Clone) AllGetMessage", "quit");
        using (game = Lobby(game.DataDir, button: "GotoLobby"))
        {
            Assert.Equal(bag + 2, Count("Weapon_000001"));
            Assert.Empty(UserMgr.Singleton._MessageList);
        }
    }

    [Fact]
    public void AFullInventoryKeepsTheRestOfTheMail()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // MakeManyItem mails 100 of Weapon_000001.
            game.Run("tap CustomData/_CheatUI ShowGetItemUI", "wait 1", "tap TestGetItemUI(Clone) MakeManyItem", "tap TestGetItemUI(Clone) DestroyUI");
            Assert.Equal(100, Mail("Weapon_000001"));
            int free = MyUtil.GetInventoryEmptySlot();

            // Taking all fills every free slot and leaves 100 - free in the mail; with 30 free
            // slots, 70 stay mailed.
            game.Run("tap MainBtn ShowMyMessageUI", "wait 1", "tap MessageUI(Clone) AllGetMessage");
            Assert.Equal(0, MyUtil.GetInventoryEmptySlot());
            Assert.Equal(100 - free, Mail("Weapon_000001"));
            Assert.Equal("The inventory is full.", Label("Alert_UI(Clone)/_TextLabel"));
        }
    }
}
