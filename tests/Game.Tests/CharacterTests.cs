/*
 * Checks the character screens through GameRun commands: the equip list of the character info, the
 * character shop with buying and selecting, and the skin shop. Each test starts from Lobby with a
 * fresh data folder and first opens MyCharUI from MainBtn. Results are read from the live UserMgr
 * and CharData and from the saved profile, which Saved parses from GameRun.Saved's decrypted JSON
 * into SaveUserData, so a test can tell what is only in memory from what has been written. The
 * shortfall cases set _Cash or _Coin directly beforehand.
 */
using JsonFx.Json;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Character info, the character shop and select, skins (the level up: BattleTests' loop play).
public class CharacterTests
{
    /// <summary>
    /// Parses anew on each call, so each check sees the profile as written at that moment.
    /// </summary>
    static SaveUserData Saved()
    {
        return JsonReader.Deserialize<SaveUserData>(GameRun.Saved());
    }

    /// <summary>
    /// PickWeapon opens the item list for the weapon slot and TouchFirst touches the list's first
    /// ItemSlot; the pair is reused for each equip step below.
    /// </summary>
    const string PickWeapon = "tap MyCharUI ShowItemList MyCharUI/_EquipItemUI/Weapon";
    const string TouchFirst = "tap _ItemListUI TouchItemIcon _ItemListUI/_ItemGrid/ItemSlot";

    [Fact]
    public void CharacterInfoEquipsAndTakesOffAWeaponAndSavesOnClose()
    {
        using (GameRun game = Lobby())
        {
            CharData c = MyUtil.GetCurrentCharData();
            int atk = c._PassiveData._ATK;
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", PickWeapon, TouchFirst);
            // _Btn_0 shows for the weapon before it is worn, and _Btn_1 once it is.
            Assert.True(game.Shows("_ItemListUI/_Btn_0"));
            game.Run("tap _ItemListUI EquipItem", "wait 1");
            Assert.Single(c._Equip_Item);
            Assert.Equal("Weapon_000001", MyUtil.GetItemDataWithUniqueID(c._Equip_Item[0]._UniqueId)._ItemCode);
            Assert.True(c._PassiveData._ATK > atk);
            Assert.True(game.Shows("MyCharUI/_EquipItemUI/Weapon/ItemIcon"));
            // Equipping changes memory only: the saved profile still lists no equipment until the
            // screen is closed.
            Assert.Empty(Saved()._CharList[0]._Equip_Item);

            game.Run(PickWeapon, TouchFirst);
            Assert.True(game.Shows("_ItemListUI/_Btn_1"));
            game.Run("tap _ItemListUI CancelEquipItem", "wait 1");
            Assert.Empty(c._Equip_Item);
            // Taking it off restores the ATK measured before, so the bonus is fully removed.
            Assert.Equal(atk, (int)c._PassiveData._ATK);

            // TouchChangeCharBtn closes MyCharUI, and that close writes the save, which now holds
            // the one equipped item.
            game.Run(PickWeapon, TouchFirst, "tap _ItemListUI EquipItem", "tap MyCharUI TouchChangeCharBtn", "wait 1");
            Assert.False(game.Shows("MyCharUI(Clone)"));
            Assert.Single(Saved()._CharList[0]._Equip_Item);
        }
    }

    [Fact]
    public void TakingOffAnItemNotWornChangesNothing()
    {
        using (GameRun game = Lobby())
        {
            // The cancel follows straight on from touching a weapon that is not worn.
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", PickWeapon, TouchFirst, "tap _ItemListUI CancelEquipItem", "wait 1");
            Assert.True(game.Shows("MyCharUI/_ItemListUI"));
            Assert.False(game.Shows("WhiteEffect_01(Clone)"));
            Assert.Empty(MyUtil.GetCurrentCharData()._Equip_Item);
        }
    }

    [Fact]
    public void CharacterShopBuysAndSelectsACharacter()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI TouchChangeCharBtn", "wait 1",
                "tap CharShopUI/_Grid/Char_02 ShowCharInfo");
            Assert.True(game.Shows("CharShopUI/_InfoUI/UI/UI/NoHave"));
            Assert.True(game.Shows("CharShopUI/_Grid/Char_02/UI/Btn/Buy"));
            Assert.True(game.Shows("CharShopUI/_Grid/Char_02/UI/Skill/Slot_1"));
            Assert.False(game.Shows("CharShopUI/_Grid/Char_02/UI/Skill/Slot_2"));

            // The purchase spends the fresh profile's whole cash and appends Char_02 at index 1 of
            // the character list.
            game.Run("tap CharShopUI/_Grid/Char_02 TouchBuyBtn", "wait 1");
            Assert.Equal(0, (long)UserMgr.Singleton._Cash);
            Assert.Equal("Char_02", (string)UserMgr.Singleton._CharList[1]._CharBaseCode);
            Assert.True(game.Shows("CharShopUI/_Grid/Char_02/UI/Btn/Equip"));

            // Equipping switches the current index, swaps the model under CharMgr and writes both
            // the index and the two-character list to the save.
            game.Run("tap CharShopUI/_Grid/Char_02 TouchEquipBtn", "wait 1");
            Assert.Equal(1, (int)UserMgr.Singleton._CurrentCharIndex);
            Assert.True(game.Shows("CharMgr/Char_02_0"));
            Assert.Equal(1, Saved()._CurrentCharIndex);
            Assert.Equal(2, Saved()._CharList.Count);
        }
    }

    [Fact]
    public void TooLittleCashOpensTheCrystalShopAndAForeignCharacterCannotBeSelected()
    {
        using (GameRun game = Lobby())
        {
            // 99 cash is set directly before the shop opens; buy and equip are tapped in one go,
            // the shop prompt appears, and neither tap changes the cash, the list or the current
            // character.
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
    public void SkinsAreBoughtWithCoinAndWorn()
    {
        using (GameRun game = Lobby())
        {
            CharData c = MyUtil.GetCurrentCharData();
            game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI ShowSkinUI", "wait 1");
            // Slot 1's skin costs 1,000 coin as labelled; TouchDone on the system alert confirms,
            // leaving 2000 coin and the skin code at index 1 of _Skin.
            Assert.Equal("1,000", Label("SkinUI/_SlotGrid/SkinSlotUI[1]/Buy/Coin"));
            game.Run("tap SkinUI/_SlotGrid/SkinSlotUI[1] TouchBuyBtn", "tap SystemAlert_UI TouchDone", "wait 1");
            Assert.Equal(2000, (long)UserMgr.Singleton._Coin);
            Assert.Equal("Char_01_1", (string)c._Skin[1]);
            Assert.True(game.Shows("SkinUI/_SlotGrid/SkinSlotUI[1]/Equip"));

            // Wearing it sets the skin index, changes the model both under CharMgr and in the
            // character screen, and adds an achievement to GooglePlayManager's unlocked list.
            game.Run("tap SkinUI/_SlotGrid/SkinSlotUI[1] TouchEquipBtn", "wait 1");
            Assert.Equal(1, (int)c._CurrentSkinIndex);
            Assert.True(game.Shows("CharMgr/Char_01_1"));
            Assert.True(game.Shows("MyCharUI/_CharPos/Char_01_1"));
            Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER", GooglePlayManager.Instance.UnlockedAchievements);
        }
    }

    [Fact]
    public void TooLittleCoinBuysNoSkin()
    {
        using (GameRun game = Lobby())
        {
            // 999 coin is one below the 1,000 price; the confirmed buy opens the shop prompt and
            // keeps the coin, the single skin and the Buy button.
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
