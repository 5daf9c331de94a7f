/*
 * Sets up a new player the first time this runs. If the UserMgr singleton already holds a
 * nickname, it does nothing. Otherwise it opens the nickname screen and overwrites the profile
 * with starting values from Inspector fields: level, currencies, one character, stages,
 * achievements, quest, league data and inventory. It then waits for server time before creating
 * the first blacksmith recipe and resetting deliveries. Each AddItemData row describes one
 * starting inventory item.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AddItemData
{
    /// <summary>
    /// An empty code makes SetFirstCharData skip this row.
    /// </summary>
    public string ItemCode;
    /// <summary>
    /// Values below 1 are raised to 1 when the item is added.
    /// </summary>
    public int Count;

    /// <summary>
    /// Used only for equipment, where it is scaled to 0..1 (value * 0.01) before item creation.
    /// </summary>
    [Range(0, 100)]
    public int WeaponStatRange;

    /// <summary>
    /// When set on equipment, the item gets the config's maximum buff count.
    /// </summary>
    public bool Buff;
}



public class FirstCharData : MonoBehaviour
{
    /// <summary>
    /// Starting values are copied into UserMgr. These anti-cheat obscured ints are cast to int
    /// where a plain int is assigned.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Lv;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Exp;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Coin;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Cash;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InventoryCount;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _AutoPlayKey;
    public AddItemData[] _AddItemCode;

    IEnumerator Start()
    {
        // A non-empty nickname means the profile already exists, so the whole setup is skipped.
        if (UserMgr.Singleton._Nick != string.Empty)
        {
            yield break;
        }

        SimpleScript.MakeObjectWithParent("UI/Lobby/SetNickUI", MyUtil.GetMainUI());

        SetFirstCharData();
        MyUtil.ReloadCharStat();

        // Polls once per frame until MyServerTime reports done. The first recipe, the delivery
        // reset and the second stat reload run only after that.
        while (true)
        {
            yield return null;

            if (MyServerTime._isDone)
            {
                break;
            }
        }

        SetFirstMakeEquipment();
        MyUtil.ResetDeliveryList();
        MyUtil.ReloadCharStat();
    }

    void SetFirstCharData()
    {
        UserMgr.Singleton._UniqueId = SimpleScript.GetUniqueID();
        UserMgr.Singleton._CountryCode = MyUtil.GetFirstCountCode();

        SetAchievement();

        UserMgr.Singleton._CurrentInventorySlotCount = _InventoryCount;

        // The starting character's skill slot and name come from the "Char_01_Lv1" row of the
        // character table.
        Google2u.Char_DbRow _Char_DbRow = G2U._Char_DB.GetRow("Char_01_Lv1");

        UserMgr.Singleton._CurrentCharIndex = 0;
        UserMgr.Singleton._OpenStageList.Clear();
        UserMgr.Singleton._OpenStageList.Add("Stage_1_1_1");
        UserMgr.Singleton._NewStageCode = "Stage_1_1_1";

        CharData _NewCharData = new CharData();
        _NewCharData._SkillSlot = _Char_DbRow._Skill_Slot;
        _NewCharData._CharBaseCode = "Char_01";
        _NewCharData._Skin.Add("Char_01_0");
        _NewCharData._CurrentSkinIndex = 0;

        _NewCharData._Exp = _Exp;
        _NewCharData._Level = _Lv;
        _NewCharData._Name = _Char_DbRow._Name;

        // Clearing first makes the new character sit at index 0, which matches the current index
        // set above.
        UserMgr.Singleton._CharList.Clear();
        UserMgr.Singleton._CharList.Add(_NewCharData);


        UserMgr.Singleton._Coin = (int)_Coin;
        UserMgr.Singleton._Cash = (int)_Cash;
        UserMgr.Singleton.LoadTopInfo();

        SetMyBlackSmithExp();

        UserMgr.Singleton._ClearDungeonFloorIndex.Clear();
        // After the clear, the list holds exactly one default dungeon entry.
        UserMgr.Singleton._ClearDungeonFloorIndex.Add(new MyDungeonData());

        UserMgr.Singleton._ClearInfinityStageIndex.Clear();
        UserMgr.Singleton._GetUnityAdsReward = false;

        UserMgr.Singleton._ClearInfinityStageIndex.Clear();

        // Leaves the list holding exactly ten zeros; the clear just above drops any older entries.
        for (int i = 0; i < 10; ++i)
        {
            UserMgr.Singleton._ClearInfinityStageIndex.Add(0);
        }

        UserMgr.Singleton._Inventory.Clear();

        for (int i = 0; i < _AddItemCode.Length; ++i)
        {
            if (_AddItemCode[i].ItemCode == string.Empty)
            {
                continue;
            }

            int ItemCount = System.Math.Max(_AddItemCode[i].Count, 1);
            MyItemType Type = MyUtil.GetItemTypeWithItemCode(_AddItemCode[i].ItemCode);

            // Weapons, shields and accessories become full ItemData with a stat range and an
            // optional buff. Every other type is added by code and count only.
            if (Type == MyItemType.Accessori || Type == MyItemType.Weapon || Type == MyItemType.Shield)
            {
                // A WeaponStatRange of 75 is passed as 0.75.
                ItemData _ItemData = MyUtil.MakeNewItemData(_AddItemCode[i].ItemCode, _AddItemCode[i].WeaponStatRange * 0.01f);

                if(_AddItemCode[i].Buff)
                {
                    _ItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
                }

                UserMgr.Singleton.AddItemToInventory(_ItemData, ItemCount);
            }
            else
            {
                UserMgr.Singleton.AddItemToInventory(_AddItemCode[i].ItemCode, ItemCount);
            }
        }

        SetQuest();

        ///############### 리그 데이터 설정 #################
        UserMgr.Singleton._MyLeagueData = new MyLeagueData();

        UserMgr.Singleton._MyLeagueData._FreeEnterCount = MyUtil.GetConfigDB()._League_FreeEnter; 
        UserMgr.Singleton._MyLeagueData._Lv = 1;
        ///###################################################

        UserMgr.Singleton._PlayTime = "0";
        UserMgr.Singleton._hasFreePet = true;
    }

    void SetQuest()
    {
        /////////DAILY 
        string QuestCode = "Quest_01";
        Google2u.Quest_DbRow QuestRow = G2U._Quest_DB.GetRow(QuestCode);

        MyQuestData _MyQuestData = new MyQuestData();

        // The table's quest code string must match a MyQuestCode name exactly, or Enum.Parse
        // throws.
        _MyQuestData._QuestCode = (MyQuestCode)System.Enum.Parse(typeof(MyQuestCode), QuestRow._Quest_Code);
        _MyQuestData._RewardExp = SimpleScript.RangeConvertToInt(QuestRow._Reward_Exp);

        _MyQuestData._Goal = SimpleScript.RangeConvertToInt(QuestRow._Goal);

        _MyQuestData._RewardItemCode = "Item_000051";
        _MyQuestData._RewardCount = 2;
        _MyQuestData._CurrentValue = 0;

        if (_MyQuestData._QuestCode == MyQuestCode.KillMonster)
        {
            // Only kill-monster quests get a target detail code.
            _MyQuestData._DetailCode = "Slime_01";
        }

        _MyQuestData._Goal = 3; //debug

        UserMgr.Singleton._MyQuestData = _MyQuestData;
    }

    void SetAchievement()
    {
        UserMgr.Singleton._AchievementList.Clear();

        // GetRange(0, Count) copies the whole row list, and only its count is used below.
        System.Collections.Generic.List<Google2u.Achievement_DbRow> Achieve = G2U._Achievement_DB.Rows.GetRange(0, G2U._Achievement_DB.Rows.Count);

        for (int i = 0; i < Achieve.Count; ++i)
        {
            MyAchievementData _NewData = new MyAchievementData();

            // Codes are built from the loop index, so 12 table rows give "Achievement_01" to
            // "Achievement_12". Each generated code is then looked up by name.
            _NewData._AchievementCode = "Achievement_" + (i + 1).ToString("00");
            _NewData._CurrentValue = 0;
            _NewData._Lv = 1;
            // Goal arrays are indexed by level minus one, so level 1 reads element 0.
            _NewData._Goal = G2U._Achievement_DB.GetRow(_NewData._AchievementCode)._Goal[_NewData._Lv - 1];

            UserMgr.Singleton._AchievementList.Add(_NewData);
        }
    }

    /// <summary>
    /// Called from Start once server time is ready. It takes a fresh blacksmith recipe and fixes it
    /// to the starting shield, with cost 500, max BP 2 and not secret.
    /// </summary>
    public void SetFirstMakeEquipment()
    {
        MakeItemData _MakeItemData = MyUtil.GetNewMakeItemDataForBlackSmith();
        _MakeItemData._MaxBP = 2;
        _MakeItemData._ResultItemCode = "Shield_000001";
        _MakeItemData._Cost = 500;
        _MakeItemData._Secret = false;

        UserMgr.Singleton._MakeItemData = _MakeItemData;
    }

    void SetMyBlackSmithExp()
    {
        MyBlackSmith _MyBlackSmith = new MyBlackSmith();
        _MyBlackSmith._Level = 1;

        // The blacksmith starts at level 1 with 0 of 10 exp.
        _MyBlackSmith._MaxExp = 10;
        _MyBlackSmith._CurrentMaxExp = 0;
        _MyBlackSmith._Stamina = MyUtil.GetBlackSmithStamina();

        UserMgr.Singleton._MyBlackSmith = _MyBlackSmith;
    }
}
