/*
 * Drives the lobby through scripted taps and waits on a GameRun, then checks the player's coins,
 * Cash, inventory, mail, event codes and saved profile after each shop action. Every test starts
 * from Lobby(). The assertions assume that lobby starts with 3000 coins, 100 Cash and an empty
 * mailbox. Store purchases answer unpaid unless they run inside Paid, so several tests first try
 * without it and check that nothing changes. Alerts and HasCode read results back from the UI tree
 * and the event code list. Static switches such as AnswerPaid, Advertisement.Ready and the log
 * hook are reset in finally blocks because they outlive a single test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Potion shop, battle loadout, coin/crystal shop, packages, gacha, pets, ad rewards, offers.
public class ShopTests
{
    // The texts of every alert and confirm box under the main UI.
    static string Alerts()
    {
        // Joins the texts of both AlertUI and SystemAlertUI boxes with '|', so a test can use
        // Contains without knowing which kind of box showed the message; with no box open the
        // result is an empty string.
        GameObject main = MyUtil.GetMainUI();
        return string.Join("|", main.GetComponentsInChildren<AlertUI>().Select(a => a._TextLabel.text)
            .Concat(main.GetComponentsInChildren<SystemAlertUI>().Select(a => a._Text.text)));
    }

    static UserMgr User { get { return UserMgr.Singleton; } }

    /// <summary>
    /// Cash is the balance the coin shop and the gacha spend, for example 50 for Coin_01 and 90 for
    /// a 10-draw.
    /// </summary>
    static long Cash { get { return User._Cash; } }

    /// <summary>
    /// Codes are compared as whole strings, so pet_Free(9) does not match a check for pet_Free(10).
    /// </summary>
    static bool HasCode(string code) { return User._EventCodeList.Any(c => (string)c == code); }

    static void Paid(Action action)
    {
        // The purchase stub reports success only while the action runs; the finally puts it back
        // so that a failing call inside cannot leave later purchases paid.
        AndroidInAppPurchaseManager.AnswerPaid = true;
        try { action(); }
        finally { AndroidInAppPurchaseManager.AnswerPaid = false; }
    }

    [Fact]
    public void PotionShopSellsAPotionForCoinAndSavesIt()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI ShowPotionShopUI", "wait 1",
                "tap PotionShopUI ShowItemInfo Item_000001", "tap PotionShopUI TouchBuyBtn", "wait 1");
            // Item_000001 costs 50 coins from the starting 3000, and the saved profile must
            // already hold the new balance.
            Assert.Equal(3000 - 50, Coins);
            Assert.Equal(6, MyUtil.GetItemCountFromInventory("Item_000001"));
            Assert.Contains("\"_Coin\":2950", Saved());
        }
    }

    [Fact]
    public void LoadoutFillsPotionAndSkillSlotsThenOpensTheStageList()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI ShowPotionShopUI", "wait 1",
                "tap PotionShopUI ShowItemInfo Item_000050", "tap PotionShopUI TouchBuyBtn",
                WorldMap, "tap EquipPotionUI TouchPotionSlot HpPotion",
                "tap EquipPotionUI/_ItemListUI TouchItemIcon EquipPotionUI/_ItemListUI/_ItemGrid/ItemSlot",
                "tap EquipPotionUI/_ItemListUI EquipItem", "tap EquipPotionUI AutoEquipSkill", "wait 1");
            // Equipping moves items out of the inventory: four Item_000001 remain, and the bought
            // Item_000050 leaves it entirely once AutoEquipSkill places it in the skill slot.
            CharData ch = User._CharList[0];
            Assert.Equal(new[] { "Item_000001" }, ch._Equip_Potion.Select(c => (string)c));
            Assert.Equal(new[] { "Item_000050" }, ch._Equip_Skill.Select(c => (string)c));
            Assert.Equal(4, MyUtil.GetItemCountFromInventory("Item_000001"));
            Assert.Equal(0, MyUtil.GetItemCountFromInventory("Item_000050"));
            Assert.True(game.Shows("EquipPotionUI/_HpPotionGrid/HpPotion/ItemIcon"));

            // With a potion equipped, StartStory goes straight to the stage list; the last test
            // shows the confirmation an empty loadout gets instead.
            game.Run("tap EquipPotionUI StartStory", "wait 1");
            Assert.True(game.Shows("StageListUI"));
            Assert.False(game.Shows("EquipPotionUI"));
        }
    }

    [Fact]
    public void CoinShopTradesCrystalsForCoinAndTheStoreAnswersUnpaid()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI UI/Lobby/Shop/CoinCrystalShopUI", "wait 1", "tap CoinCrystalShopUI ShowCoinList",
                "tap CoinCrystalShopUI TouchSlot Coin_01", "tap SystemAlert_UI TouchDone", "wait 1");
            // After TouchDone confirms the trade, 50 Cash is spent and coins rise from 3000 by
            // 10000 plus 1000 to 14000, which the save already shows.
            Assert.Equal(100 - 50, Cash);
            Assert.Equal(3000 + 10000 + 1000, Coins);
            Assert.Contains("\"_Coin\":14000", Saved());

            // Without Paid the store answers unpaid: Cash stays at 50 and the loading overlay is
            // closed again.
            game.Run("tap CoinCrystalShopUI ShowCrystalList", "tap CoinCrystalShopUI TouchSlot crystal_01", "wait 1");
            Assert.Equal(50, Cash);
            Assert.False(game.Shows("InAppLoading"));

            Paid(() => game.Run("tap CoinCrystalShopUI TouchSlot crystal_01", "wait 1"));
            // A paid crystal_01 adds 100 plus 10, so 50 becomes 160, and the new balance is saved
            // at once.
            Assert.Equal(50 + 100 + 10, Cash);
            Assert.Contains("\"_Cash\":160", Saved());
        }
    }

    [Fact]
    public void PackagesArePaidThroughTheStoreAndUnlockTheFreeSlot()
    {
        using (GameRun game = Lobby())
        {
            // An unpaid package changes neither Cash nor the bought-package count.
            game.Run("tap MainBtn MakeUI UI/Lobby/Shop/PackageShopUI", "wait 1", "tap Package_01 TouchBuy", "wait 1");
            Assert.Equal(100, Cash);
            Assert.Equal(0, (int)User._BuyPackageCount);

            Paid(() => game.Run("tap Package_01 TouchBuy", "wait 1"));
            // A paid Package_01 adds 300 Cash and 10000 coins at once, mails 10 of Item_000001,
            // counts one bought package and records its code.
            Assert.Equal(100 + 300, Cash);
            Assert.Equal(3000 + 10000, Coins);
            Assert.Contains(User._MessageList, m => m._ItemData._ItemCode == "Item_000001" && m._Count == 10);
            Assert.Equal(1, (int)User._BuyPackageCount);
            Assert.True(HasCode("Package_01"));

            // With one package bought, the free slot is allowed and adds 50 Cash to the 400.
            game.Run("tap Package_Free_01 TouchBuy", "wait 1");
            Assert.Equal(400 + 50, Cash);

            // Tab B lists pet_1 and hides list A; buying pet_1 spawns its pet under PetMgr.
            game.Run("tap PackageShopUI TouchBtn PackageShopUI/_BtnList/B", "wait 1");
            Assert.True(game.Shows("PackageShopUI/_List/B/pet_1"));
            Assert.False(game.Shows("PackageShopUI/_List/A"));
            Paid(() => game.Run("tap PackageShopUI/_List/B/pet_1 TouchBuy", "wait 1"));
            Assert.True(game.Shows("PetMgr/pet_1/RedGon_01"));
        }
    }

    [Fact]
    public void FreeSlotNeedsPackagesAndAMonthPackagePaysOncePerDayAndRemovesTheBanner()
    {
        string dir;
        using (GameRun game = Lobby(nick: "Hero"))
        {
            dir = game.DataDir;
            game.Run("tap MainBtn MakeUI UI/Lobby/Shop/PackageShopUI", "wait 1", "tap Package_Free_01 TouchBuy", "wait 1");
            // With no package bought, the free slot only shows an alert and pays nothing.
            Assert.Contains("Buy more packages to get this gift.", Alerts());
            Assert.Equal(100, Cash);

            // A paid month package opens its own screen and pays 30 Cash right away.
            Paid(() => game.Run("tap month_package_01 TouchBuy", "wait 1"));
            Assert.True(game.Shows("MonthPackageUI"));
            Assert.Equal(100 + 30, Cash);

            // The stored day has passed: the daily reset on the next lobby entry opens the monthly screen, which pays nothing before the next claim day.
            Action nextDay = () =>
            {
                game.Run("tap MonthPackageUI TouchDestroyUI", "wait 1");
                // Moving the stored start day back by one makes the next lobby entry, reached here
                // through the blacksmith scene, count as a new day.
                User._StartTime = DateTime.Parse(User._StartTime).AddDays(-1).ToShortDateString();
                game.Run("tap MainBtn TouchBlackSmithBtn", "wait 5", "tap MainBtn GoToLobby", "wait 5");
            };
            nextDay();
            // Cash stays at 130 and the screen shows its _NoPackage part.
            Assert.Equal(130, Cash);
            Assert.True(game.Shows("MonthPackageUI/_NoPackage"));

            // A claim after the end date pays once more and removes the package.
            int at = User._EventCodeList.FindIndex(c => ((string)c).StartsWith("month_package_01,"));
            // The code is comma separated with dates in fields 1 and 2; both are set to yesterday
            // so the next daily entry finds the package past its end.
            string[] code = ((string)User._EventCodeList[at]).Split(',');
            code[1] = code[2] = MyServerTime._CurrentTime.AddDays(-1).ToShortDateString();
            User._EventCodeList[at] = string.Join(",", code);
            nextDay();
            // A hidden _NoPackage part means this entry paid, and the package's event code is gone
            // afterwards.
            Assert.False(game.Shows("MonthPackageUI/_NoPackage"));
            Assert.DoesNotContain(User._EventCodeList, c => ((string)c).StartsWith("month_package_01,"));
        }
        // The month package is not one-time, so it does not count towards removing the banner.
        List<string> log = new List<string>();
        // Host log lines are collected to see whether the banner ad is shown on lobby entry; the
        // handler is removed in finally because the event is static.
        Action<string> h = log.Add;
        UnityHost.Log += h;
        try
        {
            // Reopens the same data directory, so the profile that holds only the month package
            // carries over and still gets the banner.
            using (GameRun game = Lobby(dir, button: "GotoLobby"))
            {
                Assert.Contains("[AdMob] banner shown", log);
                log.Clear();
                // Buying the one-time Package_01 in this session is what removes the banner from
                // the next one.
                Paid(() => game.Run("tap MainBtn MakeUI UI/Lobby/Shop/PackageShopUI", "wait 1", "tap Package_01 TouchBuy", "wait 1"));
            }
            log.Clear();
            using (GameRun game = Lobby(dir, button: "GotoLobby"))
                Assert.DoesNotContain("[AdMob] banner shown", log);
        }
        finally { UnityHost.Log -= h; }
    }

    [Fact]
    public void GachaPaysCrystalsAndPutsTheDrawInTheMailbox()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI GotoGachaScene", "wait 3");
            // The gacha runs in its own scene.
            Assert.Equal("GachaScene", UnityHost.CurrentScene);
            game.Run("tap MainBtn ShowEquipmentGachaUI", "tap GachaMenuUI StartGacha Gacha,10", "wait 10");
            // A 10-draw costs 90 of the 100 Cash, mails one message per draw, adds one gacha point
            // per draw and shows ten slots.
            Assert.Equal(100 - 90, Cash);
            Assert.Equal(10, User._MessageList.Count);
            Assert.Equal(10, (int)User._GachaPoint);
            Assert.Equal(10, MyUtil.GetMainUI().GetComponentsInChildren<GachaSlot>().Length);

            game.Run("tap GachaMainUI/_GachaPointUI TouchGoldBox", "wait 0.1");
            // With only 10 points the gold box is refused and mails nothing.
            Assert.Contains("Not enough gacha points for the gold box.", Alerts());
            Assert.Equal(10, User._MessageList.Count);
        }
    }

    [Fact]
    public void GoldBoxAtFullPointsAndNoDrawWithAFullMailbox()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            // The cheat taps bring Cash to the 900 the later check assumes, enough for ten
            // 10-draws at 90 each.
            for (int i = 0; i < 8; i++)
                game.Run("tap CustomData/_CheatUI GetCrystal");
            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI GotoGachaScene", "wait 3");
            // One hundred draws give the 100 gacha points the gold box needs and leave 100
            // messages in the mailbox.
            for (int i = 0; i < 10; i++)
                game.Run("tap MainBtn ShowEquipmentGachaUI", "tap GachaMenuUI StartGacha Gacha,10", "wait 10");
            Assert.Equal(100, (int)User._GachaPoint);

            game.Run("tap GachaMainUI/_GachaPointUI TouchGoldBox", "wait 0.1");
            // Opening the gold box sets the points to -1 and mails Item_000600 as the 101st
            // message.
            Assert.Equal(-1, (int)User._GachaPoint);
            Assert.Equal("Item_000600", User._MessageList.Last()._ItemData._ItemCode);

            game.Run("tap MainBtn ShowEquipmentGachaUI", "tap GachaMenuUI StartGacha Gacha,1", "wait 1");
            // At 101 messages the mailbox counts as full: a single draw is refused, nothing more
            // is mailed and Cash stays at 0.
            Assert.Contains("The mailbox is full. Take your mail first.", Alerts());
            Assert.Equal(900 - 900, Cash);
            Assert.Equal(101, User._MessageList.Count);
        }
    }

    [Fact]
    public void AnAdGivesTheFreePet()
    {
        using (GameRun game = Lobby())
        {
            // One ad records pet_Free(10), whose number matches the 10/10 stamina label, clears
            // _hasFreePet, spawns BlueGon_01 and hides the button.
            game.Run("tap MakeFreePetBtn TouchBtn", "tap MakeFreePetUI RunAds", "wait 1");
            Assert.True(HasCode("pet_Free(10)"));
            Assert.False((bool)User._hasFreePet);
            Assert.True(game.Shows("PetMgr/pet_1/BlueGon_01"));
            Assert.Equal("(10/10)", UnityHost.Find("FreePetStamina/_Value").GetComponent<UILabel>().text);
            Assert.False(game.Shows("MakeFreePetBtn"));
        }
    }

    [Fact]
    public void FreePetStaminaRunsOutAndTheEndScreenOffersPackages()
    {
        using (GameRun game = Lobby())
        {
            // A nickname keeps the profile across lobby entries.
            game.Run("input SetNickUI(Clone)/_NickLabel Hero", "tap SetNickUI StartCheck", "tap SetNickUI FinalDone", "wait 2",
                "tap MakeFreePetBtn TouchBtn", "tap MakeFreePetUI RunAds", "wait 1");
            // The pet fights beside the player; each run takes one stamina: one run by hand, then loop play.
            game.Run(StageList, "tap Stage_1_1_1 TouchBtn", "wait 3");
            // Exactly one pet joins the battle, and it starts within 3 units of the player
            // character.
            Pet pet = MainSceneMgr.Singleton._PetList.Single();
            Assert.Equal("BlueGon_01(Clone)", pet.name);
            Assert.True((pet.transform.position - MainSceneMgr.Singleton._MyChar.position).magnitude < 3);
            BattleTests.Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            game.Run("wait 1");
            // One finished run takes the stamina in the code from 10 to 9.
            Assert.True(HasCode("pet_Free(9)"));
            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3", WorldMap, "tap EquipPotionUI(Clone) StartStory", "wait 1", "tap Stage_1_1_1 TouchBtn", "wait 1", "tap CheckLoopPlay(Clone) SetLoopPlay", "wait 3",
                "tap MainUIMgr TouchAutoPlayBtn ON");
            // Loop play with auto play keeps running stages; the loop waits up to 1000 times for
            // the code to reach pet_Free(0).
            for (int i = 0; i < 1000 && !HasCode("pet_Free(0)"); i++)
                game.Run("wait 1");
            Assert.True(HasCode("pet_Free(0)"));

            game.Run("tap MainUIMgr TouchAutoPlayBtn OFF", "tap MainUIMgr SetPause", "tap PauseUI(Clone) GotoLobby", "wait 3");
            Assert.True(game.Shows("EndFreePetUI"));
            // Leaving to the lobby with no stamina shows the end screen, deletes the code, and
            // removes both the pet and its stamina bar.
            Assert.False(HasCode("pet_Free(0)"));
            Assert.False(game.Shows("FreePetStamina"));
            Assert.False(game.Shows("PetMgr/pet_1/BlueGon_01"));
            // The end screen's button opens the package shop and closes the end screen itself.
            game.Run("tap EndFreePetUI ShowPackageShop", "wait 1");
            Assert.True(game.Shows("PackageShopUI"));
            Assert.False(game.Shows("EndFreePetUI"));
        }
    }

    [Fact]
    public void AdBoxGivesAGachaItemAfterItsCooldown()
    {
        using (GameRun game = Lobby())
        {
            // Waiting 300 lets the box's cooldown run out; the reward arrives as one message, and
            // _UnityAdsTime is back at 2 or less.
            game.Run("wait 300", "tap UnityAdsBox TouchBox", "wait 1");
            Assert.Single(User._MessageList);
            Assert.True((bool)User._GetUnityAdsReward);
            Assert.True((int)User._UnityAdsTime <= 2);
            Assert.False(game.Shows("UnityAdsBox/_OnEffect"));
            Assert.False(game.Shows("UnityAdsLoading"));
        }
    }

    [Fact]
    public void NoRewardDuringTheCooldownOrWithoutAnAd()
    {
        using (GameRun game = Lobby())
        {
            // Straight after lobby entry the box is still cooling down, so the tap only alerts.
            game.Run("tap UnityAdsBox TouchBox", "wait 0.1");
            Assert.Contains("The box is not ready yet.", Alerts());
            Assert.Empty(User._MessageList);
            game.Run(CloseAlert);

            // Advertisement.Ready is static, so the finally puts it back for later tests.
            Advertisement.Ready = false;
            try { game.Run("tap MakeFreePetBtn TouchBtn", "tap MakeFreePetUI RunAds", "wait 1"); }
            finally { Advertisement.Ready = true; }
            Assert.Contains("No ad is ready. Try again later.", Alerts());
            Assert.False(HasCode("pet_Free(10)"));
            Assert.True(game.Shows("MakeFreePetBtn"));
        }
    }

    [Fact]
    public void OffersListTheCatalogueAndGiveNothingForAnAppNotInstalled()
    {
        List<string> log = new List<string>();
        Action<string> h = log.Add;
        UnityHost.Log += h;
        try
        {
            // The callback writes Offers.json into the server directory before the game starts; of
            // its two offers, only the one with Result 1 gets a slot.
            using (GameRun game = Lobby(null, server => File.WriteAllText(Path.Combine(server, "Offers.json"),
                "{\"list\":[{\"Result\":1,\"AppName\":\"Dice Town\",\"Package\":\"com.example.dicetown\",\"Icon\":\"\",\"Featured\":\"0\"}," +
                "{\"Result\":0,\"AppName\":\"Old Game\",\"Package\":\"com.example.old\",\"Icon\":\"\",\"Featured\":\"0\"}]}")))
            {
                game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI ShowTOCUI", "wait 2");
                CPI_Slot[] slots = MyUtil.GetMainUI().GetComponentsInChildren<CPI_Slot>();
                Assert.Single(slots);
                Assert.Equal("Dice Town", slots[0].transform.FindChild("Title").GetComponent<UILabel>().text);
                Assert.False(game.Shows("TOC_UI/Loading"));

                game.Run("tap CPI_Slot DownLoadGame", "tap CPI_Slot CheckApp", "wait 1");
                // DownLoadGame logs a market link for the offer's package; CheckApp then finds the
                // app missing and pays nothing, leaving Cash at 100.
                Assert.Contains(log, l => l.Contains("market://details?id=com.example.dicetown"));
                Assert.Contains("Install the app first.", Alerts());
                Assert.Equal(100, Cash);
            }
        }
        finally { UnityHost.Log -= h; }
    }

    [Fact]
    public void ShopsRefuseAFullInventoryTooLittleCashAndAnEmptyLoadout()
    {
        using (GameRun game = Lobby())
        {
            // Fills every free inventory slot with weapons so the potion purchase has no room.
            while (User._Inventory.Count < User._CurrentInventorySlotCount)
                User.AddItemToInventory("Weapon_000001", 1);
            game.Run("tap MainBtn MakeUI ShopUI", "tap ShopUI ShowPotionShopUI", "wait 1",
                "tap PotionShopUI ShowItemInfo Item_000050", "tap PotionShopUI TouchBuyBtn", "wait 0.1");
            Assert.Contains("The inventory is full.", Alerts());
            // The refused buy leaves both the item count and the 3000 coins unchanged.
            Assert.Equal(0, MyUtil.GetItemCountFromInventory("Item_000050"));
            Assert.Equal(3000, Coins);
            game.Run(CloseAlert);

            game.Run("tap MainBtn MakeUI UI/Lobby/Shop/CoinCrystalShopUI", "wait 1", "tap CoinCrystalShopUI ShowCoinList",
                "tap CoinCrystalShopUI TouchSlot Coin_02", "tap SystemAlert_UI TouchDone", "wait 0.1");
            // Coin_02 asks for more than the 100 Cash held, so the trade is refused even after
            // confirmation.
            Assert.Contains("Not enough rubies.", Alerts());
            Assert.Equal(100, Cash);
            game.Run(CloseAlert);

            game.Run(WorldMap, "tap EquipPotionUI StartStory", "wait 0.1");
            // With no potion equipped, StartStory asks first, and the stage list opens only after
            // TouchDone.
            Assert.Contains("You have no potions equipped. Start anyway?", Alerts());
            Assert.False(game.Shows("StageListUI"));
            game.Run("tap SystemAlert_UI TouchDone", "wait 1");
            Assert.True(game.Shows("StageListUI"));
        }
    }
}
