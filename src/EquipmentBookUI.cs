/*
 * Builds the equipment collection screen. On Start it hides the list behind a loading panel and
 * writes the owned-versus-total count and completion percentage. A coroutine then fills the grid
 * with one slot per weapon, shield and accessory entry, in that order. The grid is repositioned
 * and the list shown only after all three loops finish, so the loading panel stays up while slots
 * are created over several frames.
 */
using UnityEngine;
using System.Collections;

public class EquipmentBookUI : MonoBehaviour
{
    public GameObject _List;
    public UIGrid _Grid;
    public UILabel _CompletePercentLabel;
    public UILabel _CurrentCount;

    public GameObject _LoadingUI;

    // Use this for initialization
    void Start()
    {
        _List.SetActive(false);
        _LoadingUI.SetActive(true);

        ShowCurrentCount();
        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("ShowAllEquipment");
    }

    void ShowCurrentCount()
    {
        int WeaponCount = UserMgr._AllWeaponList.Count;
        int ShieldCount = UserMgr._AllShieldList.Count;
        int AccessoriCount = UserMgr._AllAccessoriList.Count;
        int CurrentEquipmentCount = UserMgr.Singleton._EquipmentBookList.Count;

        // The total is the sum of the three master lists. For example, 12 owned out of 40+30+30
        // shows "(12 / 100)". The bracketed prefix is an NGUI colour tag.
        _CurrentCount.text = "[ff3333]" + "(" + CurrentEquipmentCount.ToString("n0") + " / " + (WeaponCount + ShieldCount + AccessoriCount).ToString("n0") + ")";

        float CurrentCount = CurrentEquipmentCount * 1.0f;
        float Max = WeaponCount + ShieldCount + AccessoriCount;
        float Percent = CurrentCount / Max * 100.0f;

        // Clamps the shown value to at least 0.01, so a book with nothing collected shows "0.01%"
        // rather than "0.00%".
        Percent = System.Math.Max(Percent, 0.01f);

        _CompletePercentLabel.text = Percent.ToString("0.00") + "%";
    }

    IEnumerator ShowAllEquipment()
    {
        GameObject _GridObj = _Grid.gameObject;
        int _WeaponCount = UserMgr._AllWeaponList.Count;

        for (int i = 0; i < _WeaponCount; i++)
        {
            GameObject _BookSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/EquipmentBookSlot", _GridObj);
            ItemData _TmpItemData = MyUtil.MakeNewItemData(UserMgr._AllWeaponList[i]);

            // Weapon slots yield one frame on every tenth index (0, 10, 20…), which spreads slot
            // creation over frames. The yield comes before the slot receives its data.
            if (i % 10 == 0)
            {
                yield return null;
            }

            _BookSlot.GetComponent<BookSlot>().SetItemData(_TmpItemData);
        }

        int _ShieldCount = UserMgr._AllShieldList.Count;
        for (int i = 0; i < _ShieldCount; i++)
        {
            GameObject _BookSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/EquipmentBookSlot", _GridObj);
            ItemData _TmpItemData = MyUtil.MakeNewItemData(UserMgr._AllShieldList[i]);
            _BookSlot.GetComponent<BookSlot>().SetItemData(_TmpItemData);
            // Shield slots, and accessory slots below, yield after every slot, so one is added per
            // frame.
            yield return null;
        }

        int _AccessoriCount = UserMgr._AllAccessoriList.Count;
        for (int i = 0; i < _AccessoriCount; i++)
        {
            GameObject _BookSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/EquipmentBookSlot", _GridObj);
            ItemData _TmpItemData = MyUtil.MakeNewItemData(UserMgr._AllAccessoriList[i]);
            _BookSlot.GetComponent<BookSlot>().SetItemData(_TmpItemData);
            yield return null;
        }

        // Layout runs once, after every slot exists.
        _Grid.Reposition();

        _List.SetActive(true);
        _LoadingUI.SetActive(false);
    }
}
