/*
 * Shows an equipment item's detail and its additive-passive slots, and opens the crystal list for
 * a chosen slot. Awake builds the detail panel, so SetUniqueID must come after it; SetUniqueID
 * loads the item and fills both the panel and the slots.
 */
using UnityEngine;

public class ReforgetSelectItemUI : MyClass {

    public int _UniqueID;

    GameObject _ItemDetailInfo;
    ItemData _ItemData;

    public GameObject _Slot_1;
    public GameObject _Slot_2;
    
	// Use this for initialization
	void Awake () {
        _ItemDetailInfo = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo" 
            , transform.FindChild("UI/UI/DetailUI/Pos").gameObject);
	}

    void Start()
    {
    }

    public void SetUniqueID (int UniqueID) {

        _UniqueID = UniqueID;
        _ItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID);
        ShowDetailUI();
    }

    void ShowDetailUI() {

        _ItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(_ItemData);
        ShowAdditivePassiveSlot();
    }

 

    void ShowAdditivePassiveSlot() {

        // Level 3 shows one slot in a compacted layout, level 4 and up show two slots, and lower
        // levels leave both slots untouched.
        if (_ItemData._Level == 3)
        {
            _Slot_2.SetActive(false);
            SetSmallUI();

            SetAdditiveSlot(_Slot_1, _ItemData._AdditivePassive[0]);
        }
        else if (_ItemData._Level >= 4) {

            SetAdditiveSlot(_Slot_1, _ItemData._AdditivePassive[0]);
            SetAdditiveSlot(_Slot_2, _ItemData._AdditivePassive[1]);
        }
    }

    void SetAdditiveSlot(GameObject Slot, AdditivePassive AdditivePassive)
    {
        AdditivePassiveInfo info = MyUtil.GetAdditivePassiveInfo(AdditivePassive);

        Slot.transform.FindChild("Title").GetComponent<UILabel>().text = info._PassiveName;
        Slot.transform.FindChild("Value").GetComponent<UILabel>().text = info._Value;

        // An empty value string marks the slot as having no info and hides its icon; otherwise the
        // icon sprite comes from the Item_DB row of the passive's item code.
        if (info._Value == string.Empty)
        {
            Slot.transform.FindChild("NoInfo").gameObject.SetActive(true);
            Slot.transform.FindChild("Icon").gameObject.SetActive(false);
        }
        else {
            string spriteName = G2U._Item_DB.GetRow(AdditivePassive._ItemCode)._Name_SpriteName;
            Slot.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = spriteName;
        }
    }

    void SetSmallUI() {
        _transform.FindChild("UI/UI").localPosition = new Vector3(0, -132, 0);
        _transform.FindChild("UI/UI/UI").GetComponent<UISprite>().height = 720;

        _Slot_1.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void TouchSlotBtn(GameObject Sender) {

        // The button's object name is the slot index, for example "1" for the second slot; a name
        // that is not a number makes int.Parse throw.
        int index = int.Parse(Sender.name);

        GameObject ui = SimpleScript.MakeObjectWithParent("UI/BlackSmith/Reforge/CrystalListUI", transform.parent.gameObject);
        ui.GetComponent<CrystalListUI>().SetUniqueID(_UniqueID, index);
    }
}
