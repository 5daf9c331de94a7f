using JsonFx.Json;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// J04 character info, J05 character shop and select, J06 level up, J07 skins.
public class CharacterTests
{
    static SaveUserData Saved()
    {
        return JsonReader.Deserialize<SaveUserData>(GameRun.Saved());
    }

    const string PickWeapon = "tap MyCharUI ShowItemList MyCharUI/_EquipItemUI/Weapon";
    const string TouchFirst = "tap _ItemListUI TouchItemIcon _ItemListUI/_ItemGrid/ItemSlot";

    [Fact]
    public void J04_CharacterInfoEquipsAndTakesOffAWeaponAndSavesOnClose()
    {
        using (GameRun game = Lobby())
        {
            CharData c = MyUtil.GetCurrentCharData();
            int atk = c._PassiveData._ATK;
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", PickWeapon, TouchFirst);
            Assert.True(game.Shows("_ItemListUI/_Btn_0"));
            game.Run("tap _ItemListUI EquipItem", "wait 1");
            Assert.Single(c._Equip_Item);
            Assert.Equal("Weapon_000001", MyUtil.GetItemDataWithUniqueID(c._Equip_Item[0]._UniqueId)._ItemCode);
            Assert.True(c._PassiveData._ATK > atk);
            Assert.True(game.Shows("MyCharUI/_EquipItemUI/Weapon/ItemIcon"));
            Assert.Empty(Saved()._CharList[0]._Equip_Item);

            game.Run(PickWeapon, TouchFirst);
            Assert.True(game.Shows("_ItemListUI/_Btn_1"));
            game.Run("tap _ItemListUI CancelEquipItem", "wait 1");
            Assert.Empty(c._Equip_Item);
            Assert.Equal(atk, (int)c._PassiveData._ATK);

            game.Run(PickWeapon, TouchFirst, "tap _ItemListUI EquipItem", "tap MyCharUI TouchChangeCharBtn", "wait 1");
            Assert.False(game.Shows("MyCharUI(Clone)"));
            Assert.Single(Saved()._CharList[0]._Equip_Item);
        }
    }

    [Fact]
    public void J04_TakingOffAnItemNotWornChangesNothing()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", PickWeapon, TouchFirst, "tap _ItemListUI CancelEquipItem", "wait 1");
            Assert.True(game.Shows("MyCharUI/_ItemListUI"));
            Assert.False(game.Shows("WhiteEffect_01(Clone)"));
            Assert.Empty(MyUtil.GetCurrentCharData()._Equip_Item);
        }
    }

    [Fact]
    public void J05_CharacterShopBuysAndSelectsACharacter()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI TouchChangeCharBtn", "wait 1",
                "tap CharShopUI/_Grid/Char_02 ShowCharInfo");
            Assert.True(game.Shows("CharShopUI/_InfoUI/UI/UI/NoHave"));
            Assert.True(game.Shows("CharShopUI/_Grid/Char_02/UI/Btn/Buy"));
            Assert.True(game.Shows("CharShopUI/_Grid/Char_02/UI/Skill/Slot_1"));
            Assert.False(game.Shows("CharShopUI/_Grid/Char_02/UI/Skill/Slot_2"));

            game.Run("tap CharShopUI/_Grid/Char_02 TouchBuyBtn", "wait 1");
            Assert.Equal(0, (long)UserMgr.Singleton._Cash);
            Assert.Equal("Char_02", (string)UserMgr.Singleton._CharList[1]._CharBaseCode);
            Assert.True(game.Shows("CharShopUI/_Grid/Char_02/UI/Btn/Equip"));

            game.Run("tap CharShopUI/_Grid/Char_02 TouchEquipBtn", "wait 1");
            Assert.Equal(1, (int)UserMgr.Singleton._CurrentCharIndex);
            Assert.True(game.Shows("CharMgr/Char_02_0"));
            Assert.Equal(1, Saved()._CurrentCharIndex);
            Assert.Equal(2, Saved()._CharList.Count);
        }
    }

    [Fact]
    public void J05_TooLittleCashOpensTheCrystalShopAndAForeignCharacterCannotBeSelected()
    {
        using (GameRun game = Lobby())
        {
            UserMgr.Singleton._Cash = 99;
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI TouchChangeCharBtn", "wait 1",
                "tap CharShopUI/_Grid/Char_02 TouchBuyBtn", "tap CharShopUI/_Grid/Char_02 TouchEquipBtn", "wait 1");
            Assert.True(game.Shows("GotoShopUI(Clone)"));
            Assert.Equal(99, (long)UserMgr.Singleton._Cash);
            Assert.Single(UserMgr.Singleton._CharList);
            Assert.Equal(0, (int)UserMgr.Singleton._CurrentCharIndex);
            Assert.True(game.Shows("CharMgr/Char_01_0"));
        }
    }

    [Fact]
    public void J06_PlayedClearsLevelUpPayTheRewardAndTheLevelListUnlocks()
    {
        using (GameRun game = Lobby())
        {
            // A nickname keeps the profile across lobby entries.
            game.Run("input SetNickUI(Clone)/_NickLabel Hero", "tap SetNickUI StartCheck", "tap SetNickUI FinalDone", "wait 2");
            CharData c = MyUtil.GetCurrentCharData();
            long cash = UserMgr.Singleton._Cash;
            // The first stage by hand (20 experience a clear), then loop play until the fifth clear reaches 100.
            string[] toStage = { "tap LobbyBtn ShowMasterDetailBoard LobbyBtn", "tap LobbyBtn ShowWorldMapUI", "wait 1",
                "tap EquipPotionUI(Clone) AutoEquipHpPotion", "tap EquipPotionUI(Clone) StartStory", "wait 1", "tap Stage_1_1_1 TouchBtn", "wait 1" };
            game.Run(toStage);
            game.Run("wait 2");
            BattleTests.Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            Assert.Equal(20, (int)c._Exp);
            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3");
            game.Run(toStage);
            game.Run("tap CheckLoopPlay(Clone) SetLoopPlay", "wait 3", "tap MainUIMgr TouchAutoPlayBtn ON");
            for (int i = 0; i < 600 && !game.Shows("LevelUp_UI"); i++)
                game.Run("wait 1");
            Assert.Equal(2, (int)c._Level);
            Assert.Equal(0, (int)c._Exp);
            Assert.True(game.Shows("StageClearUI(Clone)/_LevelUpEffect"));
            Assert.Equal("Lv.1", Label("LevelUp_UI/_LevelUpInfo/Before"));
            Assert.Equal("100", Label("LevelUp_UI/_LevelUpInfo/Coin"));
            Assert.Equal(cash + 1, (long)UserMgr.Singleton._Cash);
            game.Run("tap LevelUp_UI DestroyUI", "tap StageClearUI(Clone) GotoLobby", "wait 3");

            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI ShowLevelUpInfoUI");
            Assert.Equal("Lv.2", Label("_LevelUpInfoUI/_CurrentLvLabel"));
            Assert.Equal("Lv.3", Label("_LevelUpInfoUI/_List/LevelUpInfoSlot[1]/_Level"));
            Assert.False(game.Shows("_LevelUpInfoUI/_List/LevelUpInfoSlot[0]/_LockIcon"));
            Assert.True(game.Shows("_LevelUpInfoUI/_List/LevelUpInfoSlot[1]/_LockIcon"));
        }
    }

    [Fact]
    public void J06_ExperienceClimbsTheLevelTableAndStopsAtTheMaxLevel()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            CharData c = MyUtil.GetCurrentCharData();
            game.Run("tap CustomData/_CheatUI CustomBtn");
            Assert.Equal(3, (int)c._Level);
            Assert.Equal(2000 - 100 - 200, (int)c._Exp);
            game.Run("tap CustomData/_CheatUI CustomBtn");
            Assert.Equal(3, (int)c._Level);
            Assert.Equal(1700, (int)c._Exp);
        }
    }

    [Fact]
    public void J07_SkinsAreBoughtWithCoinAndWorn()
    {
        using (GameRun game = Lobby())
        {
            CharData c = MyUtil.GetCurrentCharData();
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI ShowSkinUI", "wait 1");
            Assert.Equal("1,000", Label("SkinUI/_SlotGrid/SkinSlotUI[1]/Buy/Coin"));
            game.Run("tap SkinUI/_SlotGrid/SkinSlotUI[1] TouchBuyBtn", "tap SystemAlert_UI TouchDone", "wait 1");
            Assert.Equal(2000, (long)UserMgr.Singleton._Coin);
            Assert.Equal("Char_01_1", (string)c._Skin[1]);
            Assert.True(game.Shows("SkinUI/_SlotGrid/SkinSlotUI[1]/Equip"));

            game.Run("tap SkinUI/_SlotGrid/SkinSlotUI[1] TouchEquipBtn", "wait 1");
            Assert.Equal(1, (int)c._CurrentSkinIndex);
            Assert.True(game.Shows("CharMgr/Char_01_1"));
            Assert.True(game.Shows("MyCharUI/_CharPos/Char_01_1"));
            Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER", GooglePlayManager.Instance.UnlockedAchievements);
        }
    }

    [Fact]
    public void J07_TooLittleCoinBuysNoSkin()
    {
        using (GameRun game = Lobby())
        {
            UserMgr.Singleton._Coin = 999;
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI ShowSkinUI", "wait 1",
                "tap SkinUI/_SlotGrid/SkinSlotUI[1] TouchBuyBtn", "tap SystemAlert_UI TouchDone", "wait 1");
            Assert.True(game.Shows("GotoShopUI(Clone)"));
            Assert.Equal(999, (long)UserMgr.Singleton._Coin);
            Assert.Single(MyUtil.GetCurrentCharData()._Skin);
            Assert.True(game.Shows("SkinUI/_SlotGrid/SkinSlotUI[1]/Buy"));
        }
    }
}
