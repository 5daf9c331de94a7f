/*
 * Writes a crystal's passive into one additive-passive slot of an equipment item and shows the
 * outcome. SetUniqueIDWithCrystalItemCode is the single entry point: it stores the item's unique
 * ID, the crystal data and the slot index, draws the crystal and item icons, runs StartReforge,
 * shows the item's detail and saves. StartReforge builds a Passive from the crystal's Crystal_DB
 * row, stores it in the item's _AdditivePassive, removes the crystal from the inventory and
 * reloads character stats.
 */
using UnityEngine;
using Google2u;
using CodeStage.AntiCheat.ObscuredTypes;

public class ReforgeEventUI : MonoBehaviour {

    public int _UniqueID;
    private int _Index;
    private ItemData _CrystalItemData;
    public GameObject _DetailUI;
    public GameObject _MagicStonePos;
    public GameObject _EventItemPos;
    
    public void SetUniqueIDWithCrystalItemCode(int UniqueID , ItemData CrystalItemData , int Index) {

        _Index = Index;
        _CrystalItemData = CrystalItemData;
        _UniqueID = UniqueID;

        ShowMagicStone();
        ShowItemIcon();
        StartReforge();
        // The detail panel is built after StartReforge, so it reads the item after the new passive
        // has been written.
        ShowResultItem();
        UserMgr.Singleton.SaveUserData();
    }

    /// <summary>
    /// Spawns a new ReforgeUI under BlackSmithUI's main UI, then destroys the nearest
    /// EquipmentListUI object on or above this one, which removes this panel too when it is a child
    /// of that object.
    /// </summary>
    public void DestroyUI()
    {
        SimpleScript.MakeObjectWithParent("UI/BlackSmith/Reforge/ReforgeUI" , BlackSmithUI.Singleton._MainUI);
        Object.Destroy(GetComponentInParent<EquipmentListUI>().gameObject);
    }

    void ShowMagicStone()
    {
        GameObject magicStone = SimpleScript.MakeObjectWithParent("Item/ItemIcon" , _MagicStonePos);
        magicStone.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite, _CrystalItemData);
    }

    void ShowItemIcon() {

        GameObject itemIcon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _EventItemPos);

        ItemIcon Script = itemIcon.GetComponent<ItemIcon>();
        Script.SetItemIconWithItemData(MyItemIconType.Sprite, MyUtil.GetItemDataWithUniqueID(_UniqueID));

        Script.HideAdditivePassiveIcon();
        Script.HideItemBackGround();
        Script.HideUnique();
        Script.HideBuffSprite();
    }

    void ShowResultItem()
    {
        GameObject detailInfoObj = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo" , _DetailUI.transform.FindChild("Pos").gameObject);

        ItemData resultItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID);

        detailInfoObj.GetComponent<ItemDetailInfo>().SetItemData(resultItemData);
    }

    void StartReforge() {

        Crystal_DbRow CrystalRow = G2U._Crystal_DB.GetRow(_CrystalItemData._ItemCode);
        // The row's _Value string goes through RangeConvertToValue to become one float; integer
        // fields take it through ConvertInt, and float fields take it as it is.
        float value = SimpleScript.RangeConvertToValue(CrystalRow._Value);

        Passive newPassive = new Passive();
        string passiveType = CrystalRow._PassiveType;
        
        // Type names are matched case-sensitively. A type that is not listed leaves the Passive
        // with no field set, but it is still stored and the crystal is still removed.
        if (passiveType.Equals("IncMoveSpeed")) {
            newPassive._IncMoveSpeed = (ObscuredFloat)value;
        }
        else if (passiveType.Equals("IncMaxHP")) {
            newPassive._IncMaxHP = (ObscuredInt)SimpleScript.ConvertInt(value);
        }
        else if (passiveType.Equals("IncATK")) {
            newPassive._IncATK = (ObscuredInt)SimpleScript.ConvertInt(value);
        }
        else if (passiveType.Equals("ATKSpeed")) {
            newPassive._ATKSpeed = (ObscuredFloat)value;
        }
        else if (passiveType.Equals("IncDEF"))
        {
            newPassive._IncDEF = (ObscuredInt)SimpleScript.ConvertInt(value);
        }
        else if (passiveType.Equals("CRI"))
        {
            newPassive._CRI = (ObscuredFloat)value;
        }
        else if (passiveType.Equals("IncCoin"))
        {
            newPassive._IncCoin = (ObscuredFloat)value;
        }
        else if (passiveType.Equals("BossAddDamage"))
        {
            newPassive._BossAddDamage = (ObscuredInt)SimpleScript.ConvertInt(value); ;
        }
        else if (passiveType.Equals("DecBulletDamage"))
        {
            newPassive._DecBulletDamage = (ObscuredFloat)value;
        }
        else if (passiveType.Equals("DoubleDamage"))
        {
            newPassive._DoubleDamage = SimpleScript.ConvertInt(value);
        }
        else if (passiveType.Equals("Penetration"))
        {
            newPassive._Penetration = value;
        }
        else if (passiveType.Equals("Miss"))
        {
            newPassive._Miss = value;
        }
        else if (passiveType.Equals("IncCRIDamage"))
        {
            newPassive._IncCRIDamage = value;
        }
        else if (passiveType.Equals("IncSkillLv"))
        {
            newPassive._IncSkillLv = SimpleScript.ConvertInt(value);
        }

        AdditivePassive newAdditivePassive = new AdditivePassive();
        newAdditivePassive._ItemCode = _CrystalItemData._ItemCode;
        newAdditivePassive._Passive = newPassive;

        ItemData equipItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID);

        // _Index selects the slot and must lie within _AdditivePassive; whatever passive was in
        // that slot is replaced.
        equipItemData._AdditivePassive[_Index] = newAdditivePassive;

        // The crystal is removed by item code rather than by unique ID, and stats are reloaded
        // last so that they include the new passive.
        UserMgr.Singleton.RemoveItem(_CrystalItemData._ItemCode);
        MyUtil.ReloadCharStat();
    }

}
