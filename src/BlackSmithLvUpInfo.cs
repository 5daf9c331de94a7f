/*
 * Lists the weapons and shields that the blacksmith table row for the current level can produce.
 * Each entry shows its share of the row's total probability and a Done mark if it has already been
 * made. GetList returns the matching codes and appends their probabilities to the weapon or shield
 * list in the same order, so _WeaponList[i] pairs with _WeaponProbability[i]. SetMaxPercent must
 * run before the slots are built, because every percentage divides by its total.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections.Generic;

public class BlackSmithLvUpInfo : MonoBehaviour
{
    public GameObject _Grid;

    List<float> _WeaponProbability = new List<float>();
    List<float> _ShieldProbability = new List<float>();

    /// <summary>
    /// The current level's row key, set first in ShowItemList and read by SetMaxPercent and
    /// GetList.
    /// </summary>
    string _Code;
    /// <summary>
    /// The sum of every probability in the row. Entries that are neither weapon nor shield still
    /// count toward it.
    /// </summary>
    float _MaxPercent;

    List<string> _WeaponList;
    List<string> _ShieldList;

    void Start()
    {
        ShowItemList();
    }

    void ShowItemList()
    {
        _Code = "BlackSmith_Lv" + UserMgr.Singleton._MyBlackSmith._Level;
        SetMaxPercent();

        _WeaponList = GetList("Weapon");
        _ShieldList = GetList("Shield");

        for (int i = 0; i < _WeaponList.Count; i++) {
            string _ItemCode = _WeaponList[i];
            MyItemType _MyType = MyUtil.GetItemTypeWithItemCode(_ItemCode);
            GameObject _Obj = SimpleScript.MakeObjectWithParent("UI/BlackSmith/BlackSmithLvUPSlot", _Grid);
            _Obj.GetComponentInChildren<UILabel>().text = MyUtil.GetItemName(_ItemCode);
            float _Percent = _WeaponProbability[i];
            // The share of the row total; a probability of 5 in a row summing to 40 shows "12.5%".
            _Obj.transform.FindChild("Percent").GetComponent<UILabel>().text = ((_Percent / _MaxPercent) * 100).ToString("0.0") + "%";
            // The Type child holds one child per MyItemType name, and only the one matching this
            // item is enabled.
            _Obj.transform.FindChild("Type").FindChild(_MyType.ToString()).gameObject.SetActive(true);
            if (UserMgr.Singleton._MyBlackSmith._MakeDoneEquipmentList.FindList((ObscuredString)_ItemCode)) {
                _Obj.transform.FindChild("Done").gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < _ShieldList.Count; i++) {
            string _ItemCode = _ShieldList[i];
            MyItemType _MyType = MyUtil.GetItemTypeWithItemCode(_ItemCode);
            GameObject _Obj = SimpleScript.MakeObjectWithParent("UI/BlackSmith/BlackSmithLvUPSlot", _Grid);
            _Obj.GetComponentInChildren<UILabel>().text = MyUtil.GetItemName(_ItemCode);
            float _Percent = _ShieldProbability[i];
            _Obj.transform.FindChild("Percent").GetComponent<UILabel>().text = ((_Percent / _MaxPercent) * 100).ToString("0.0") + "%";
            _Obj.transform.FindChild("Type").FindChild(_MyType.ToString()).gameObject.SetActive(true);
            if (UserMgr.Singleton._MyBlackSmith._MakeDoneEquipmentList.FindList((ObscuredString)_ItemCode)) {
                _Obj.transform.FindChild("Done").gameObject.SetActive(true);
            }
        }

        // Repositions once after all slots are added so the grid lays them out.
        _Grid.GetComponent<UIGrid>().Reposition();
    }

    void SetMaxPercent()
    {
        Google2u.BlackSmith_DbRow _Row = G2U._BlackSmith_DB.GetRow(_Code);
        int _Length = _Row._Probability.Count;
        for (int i = 0; i < _Length; i++) {
            _MaxPercent += _Row._Probability[i];
        }
    }

    List<string> GetList(string Code)
    {
        List<string> _TempList = new List<string>();
        Google2u.BlackSmith_DbRow _Row = G2U._BlackSmith_DB.GetRow(_Code);

        List<float> _ProbabilityList = _Row._Probability;
        List<string> _EquipmentList = _Row._EquipmentList;
        for (int i = 0; i < _EquipmentList.Count; i++) {
            // Entries are matched with FindString against the category name; codes matching
            // neither category are left out of both lists.
            if (_EquipmentList[i].FindString(Code)) {
                _TempList.Add(_EquipmentList[i]);
                if (Code.Equals("Weapon")) {
                    _WeaponProbability.Add(_ProbabilityList[i]);
                }
                else if(Code.Equals("Shield")) {
                    _ShieldProbability.Add(_ProbabilityList[i]);
                }
            }
        }

        return _TempList;
    }
}
