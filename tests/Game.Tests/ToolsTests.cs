/*
 * Drives the game through text commands (tap, wait, scene, input) passed to GameRun, then checks
 * the state held in static singletons such as UserMgr, CustomData and LocalizationManager, and the
 * lines written to UnityHost.Log. The developer panel tests first record baseline values, then
 * press buttons and compare each value with its baseline, so the result does not depend on the
 * starting save. The localisation tests change a static current language and restore it in
 * finally, so a failing assert does not leave the language changed for later tests. The pooling
 * tests advance simulated time and count matching log lines or AudioSources at each point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// The developer panel, and the example scripts that ship with the localisation and pooling plug-ins.
public class ToolsTests
{
    /// <summary>
    /// The trailing space lets a button name be appended directly, so Panel + "GetMoney" becomes a
    /// complete tap command.
    /// </summary>
    const string Panel = "tap CustomData/_CheatUI ";

    // The lines the program logs while the commands run.
    static List<string> Logs(GameRun game, params string[] commands)
    {
        List<string> lines = new List<string>();
        // The handler is kept in a local so that exactly this subscription is removed in finally,
        // even when a command throws, and later runs stop writing into this list.
        Action<string> log = lines.Add;
        UnityHost.Log += log;
        try
        {
            game.Run(commands);
        }
        finally
        {
            UnityHost.Log -= log;
        }
        return lines;
    }

    // The first weapon of the bag put on in the character screen, as CharacterTests does.
    static void EquipWeapon(GameRun game)
    {
        game.Run("tap MainBtn MakeUI MyCharUI", "wait 1", "tap MyCharUI ShowItemList MyCharUI/_EquipItemUI/Weapon",
            "tap _ItemListUI TouchItemIcon _ItemListUI/_ItemGrid/ItemSlot", "tap _ItemListUI EquipItem", "wait 1");
    }

    static int EquippedEnchant()
    {
        // Reads the unique id in slot 0 of the current character's equipment, looks up the
        // matching item data and casts its obscured enchant count to int.
        return (int)MyUtil.GetItemDataWithUniqueID((int)MyUtil.GetCurrentCharData()._Equip_Item[0]._UniqueId)._EnchantCount;
    }

    [Fact]
    public void TheDeveloperPanelGivesWhatItsButtonsSay()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            EquipWeapon(game);
            UserMgr u = UserMgr.Singleton;
            // Baselines are taken after the weapon is equipped, so each later difference comes
            // only from the panel buttons.
            long coin = (long)u._Coin, cash = (long)u._Cash;
            int keys = MyUtil.GetItemCountFromInventory("Item_000500");
            int stages = u._OpenStageList.Count, mail = u._MessageList.Count, enchant = EquippedEnchant();
            bool auto = CustomData._AlwaysAutoPlay, bullet = CustomData._NoBullet;
            // All buttons run in one batch, and the asserts below check every effect together. The
            // waits give TestGetItemUI time to appear and to refresh after ChangeItemType and
            // ChangeNum before the next tap.
            game.Run(Panel + "GetMoney", Panel + "GetCrystal", Panel + "GetKey", Panel + "CustomBtn", Panel + "CurrentCharLevelUp",
                Panel + "StageClear", Panel + "SetAutoBtn", Panel + "SetBullet", Panel + "StartEnchantItem", Panel + "ShowGetItemUI", "wait 1",
                "tap TestGetItemUI(Clone) ChangeItemType", "wait 1", "tap TestGetItemUI(Clone) ChangeNum UP", "wait 1",
                "tap TestGetItemUI(Clone) MakeItem", "tap TestGetItemUI(Clone) ChangeItemType", "wait 1", "tap TestGetItemUI(Clone) ChangeItemType", "wait 1",
                "tap TestGetItemUI(Clone) MakeManyItem");
            Assert.Equal(coin + 10000, (long)u._Coin);
            Assert.Equal(cash + 100, (long)u._Cash);
            Assert.Equal(keys + 10, MyUtil.GetItemCountFromInventory("Item_000500"));
            // 2000 exp climb the level table (100, 200) to Lv.3, the last level, which takes no more.
            Assert.Equal(3, (int)MyUtil.GetCurrentCharData()._Level);
            // 2000 exp pays 100 for Lv.2 and 200 for Lv.3. That leaves 1700, which stays as exp
            // because Lv.3 cannot rise further.
            Assert.Equal(2000 - 100 - 200, (int)MyUtil.GetCurrentCharData()._Exp);
            Assert.Equal(stages + 1, u._OpenStageList.Count);
            Assert.Equal(!auto, (bool)CustomData._AlwaysAutoPlay);
            Assert.Equal(!bullet, (bool)CustomData._NoBullet);
            Assert.Equal(enchant + 1, EquippedEnchant());
            Assert.Equal(mail + 101, u._MessageList.Count);
            Assert.Equal(100, u._MessageList.Count(m => m._ItemData._ItemCode == "Item_000001"));
        }
    }

    [Fact]
    public void StartResetWipesTheSaveAndQuitsSoTheNextStartIsAFirstStart()
    {
        // Declared outside the first run so the second run can reopen the same data directory.
        string dir;
        using (GameRun game = new GameRun())
        {
            dir = game.DataDir;
            game.Login("Alice");
            game.WithPanel().Run(Panel + "GetMoney", "wait 1");
            // Confirms a save exists before the reset. The empty string afterwards then shows that
            // the reset removed the save, not that nothing was ever saved.
            Assert.NotEqual("", ObscuredPrefs.GetString("UserData"));
            game.Run(Panel + "StartReset", "wait 1");
            Assert.True(UnityHost.QuitRequested);
            Assert.Equal("", ObscuredPrefs.GetString("UserData"));
        }
        // Reopens the same data directory. The nickname prompt, the empty nick and 3000 coins show
        // a fresh account rather than Alice's save.
        using (GameRun game = Lobby(dir))
        {
            Assert.True(game.Shows("SetNickUI(Clone)"));
            Assert.Equal("", (string)UserMgr.Singleton._Nick);
            Assert.Equal(3000, (long)UserMgr.Singleton._Coin);
        }
    }

    [Fact]
    public void StartEnchantItemSkipsItemsAlreadyAtPlusTen()
    {
        using (GameRun game = Lobby().WithPanel())
        {
            EquipWeapon(game);
            // Ten presses are expected to bring the weapon to +10, which the first assert below
            // confirms before the eleventh press.
            game.Run(Enumerable.Repeat(Panel + "StartEnchantItem", 10).ToArray());
            ItemData weapon = MyUtil.GetItemDataWithUniqueID((int)MyUtil.GetCurrentCharData()._Equip_Item[0]._UniqueId);
            // ATK is recorded at +10 so the eleventh press can be shown to change neither the
            // count nor the stat.
            int atk = (int)weapon._EnchantATK;
            Assert.Equal(10, EquippedEnchant());
            game.Run(Panel + "StartEnchantItem");
            Assert.Equal(10, EquippedEnchant());
            Assert.Equal(atk, (int)MyUtil.GetItemDataWithUniqueID((int)MyUtil.GetCurrentCharData()._Equip_Item[0]._UniqueId)._EnchantATK);
        }
    }

    [Fact]
    public void TheLocalisationExamplesSetTheLanguageAndReadTerms()
    {
        // CurrentLanguage is static and outlives this GameRun, so it is saved here for the finally
        // block.
        string before = LocalizationManager.CurrentLanguage;
        using (GameRun game = new GameRun())
        {
            try
            {
                game.Run("scene I2Examples");
                List<string> logs = Logs(game, "wait 1");
                // Only the "One" and "Two" lines are kept, and the sequence comparison also checks
                // their order.
                Assert.Equal(new[] { "One", "Two" }, logs.Where(l => l == "One" || l == "Two"));
                UIPopupList popup = UnityHost.Find("LanguagePopup").GetComponent<UIPopupList>();
                // The popup must list exactly the languages known to LocalizationManager, in the
                // same order.
                Assert.Equal(LocalizationManager.GetAllLanguages(), popup.items);
                game.Run("input LanguagePopup Japanese");
                Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
                game.Run("tap dfSetLanguage OnMouseUp");
                Assert.Equal("Korean", LocalizationManager.CurrentLanguage);
                Assert.Equal("하나", ScriptLocalization.Get("Term1"));
                game.Run("tap tk2dChangeLanguage SetLanguage_English");
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
                Assert.Equal("Alex wins against 5 players.", ScriptLocalization.Get("Winner"));
                // The English set by the tk2d example does not last: three simulated seconds later
                // the language is Korean again.
                game.Run("wait 3");
                Assert.Equal("Korean", LocalizationManager.CurrentLanguage);
                // The translation holds a {PLAYER_COLOR} placeholder, which the callback replaces
                // with a colour tag.
                Localize.MainTranslation = "{PLAYER_COLOR}Alex";
                game.Run("tap CallbackNotification OnModifyLocalization");
                Assert.Equal("[FF0000]Alex", Localize.MainTranslation);
            }
            finally
            {
                LocalizationManager.CurrentLanguage = before;
            }
        }
    }

    [Fact]
    public void UnknownTermsAndLanguagesChangeNothing()
    {
        string before = LocalizationManager.CurrentLanguage;
        using (GameRun game = new GameRun())
        {
            try
            {
                game.Run("scene I2Examples");
                // English is set first, so the French and Spanish taps that follow can be seen to
                // leave it unchanged.
                game.Run("wait 1", "tap tk2dChangeLanguage SetLanguage_English", "tap tk2dChangeLanguage SetLanguage_French", "tap tk2dChangeLanguage SetLanguage_Spanish");
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
                // A term with no entry comes back as the key followed by a fixed message, not as
                // an empty string.
                Assert.Equal("Term3: 번역 키가 없습니다.", MyUtil.GetLocalizeTextWithKey("Term3"));
                // An empty translation has no placeholder, so the callback must leave it empty.
                Localize.MainTranslation = "";
                game.Run("tap CallbackNotification OnModifyLocalization");
                Assert.Equal("", Localize.MainTranslation);
            }
            finally
            {
                LocalizationManager.CurrentLanguage = before;
            }
        }
    }

    [Fact]
    public void ThePoolingExamplesSpawnAndDespawnThroughTheirPools()
    {
        using (GameRun game = new GameRun())
        {
            game.Run("scene PoolExamples");
            // 3.5 simulated seconds is enough for four spawns at one per second.
            List<string> logs = Logs(game, "wait 3.5");
            // A particle each second, back in the pool when it dies.
            Assert.Equal(4, logs.Count(l => l == "OnSpawnedExample | OnSpawned running for 'Sparks' in pool 'Particles'."));
            // Despawn lines are matched by prefix and suffix only, so any detail between them is
            // ignored.
            Assert.Equal(4, logs.Count(l => l.StartsWith("OnSpawnedExample | OnDespawned") && l.EndsWith("for 'Sparks' in pool 'Particles'.")));
            // Sounds every two seconds; the music is despawned at 2 s, spawned again at 3 s and stopped at 5 s.
            AudioSource music = UnityHost.Find("Audio/Music").GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.Equal(2, UnityHost.Find("Audio").GetComponentsInChildren<AudioSource>().Count(a => a.name == "Shot" && a.isPlaying));
            // After two more seconds, 5.5 s in all, the music object has been stopped and
            // deactivated, and the shot sounds have reached three sources.
            game.Run("wait 2");
            Assert.False(music.gameObject.activeSelf);
            Assert.Equal(3, UnityHost.Find("Audio").GetComponentsInChildren<AudioSource>().Count(a => a.name == "Shot"));

            // A pool is destroyed and made again in the same frame: one pool stays, and each creation runs RunMe.
            game.Run("scene PoolDeleteAndCreate");
            logs = Logs(game, "wait 2.5");
            // Two RunMe lines mean the pool was created twice, and the following checks show that
            // only one pool object remains.
            Assert.Equal(2, logs.Count(l => l == "OnCreatedDelegateExample RunMe ran for pool Shapes"));
            Assert.True(game.Shows("Shapes(Clone)"));
            Assert.False(game.Shows("Shapes(Clone)[1]"));
        }
    }
}
