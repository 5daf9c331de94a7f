/*
 * Shows the outcome of a merge: SetItem clones the source icon into two slots and the result icon
 * into the result slot, fills in the count and the result's name, then starts a 2.5 second timer
 * that reloads the inventory list. _ReloadPending links that timer to HideUI. If the panel is
 * closed before the timer fires, HideUI cancels the timer and reloads at once, so the list is
 * refreshed once either way before the panel destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class MergeEffectUI : MonoBehaviour
{
    public GameObject _SlotA;
    public GameObject _SlotB;
    public GameObject _ResultSlot;

    public UILabel _ResultName;

    /// <summary>
    /// Set by SetItem and cleared by whichever of ReloadInventory or HideUI reloads the inventory
    /// first.
    /// </summary>
    private bool _ReloadPending;

    private void Start()
    {
    }

    /// <summary>
    /// ItemObject and ResultItem are cloned, not moved. Only ResultItem needs an ItemIcon in its
    /// children, because the result's item code is read from it.
    /// </summary>
    public void SetItem(GameObject ItemObject, GameObject ResultItem, int Count)
    {
        #region Item A Setting
        GameObject ItemA = (GameObject)Instantiate(ItemObject);
        // Both source slots get a copy of the same ItemObject under their "Slot" child. The result
        // copy goes straight under _ResultSlot.
        ItemA.transform.parent = _SlotA.transform.FindChild("Slot");
        ItemA.transform.localPosition = Vector3.zero;
        ItemA.transform.localScale = Vector3.one;
        ItemA.name = "Item";
        #endregion

        #region Item B Setting
        GameObject ItemB = (GameObject)Instantiate(ItemObject);
        ItemB.transform.parent = _SlotB.transform.FindChild("Slot");
        ItemB.transform.localPosition = Vector3.zero;
        ItemB.transform.localScale = Vector3.one;
        ItemB.name = "Item";
        #endregion

        #region Result Item
        GameObject ResultIcon = (GameObject)Instantiate(ResultItem);
        ResultIcon.transform.parent = _ResultSlot.transform;
        ResultIcon.transform.localPosition = Vector3.zero;
        ResultIcon.transform.localScale = Vector3.one;
        ResultIcon.name = "Item";
        string ResultItemCode = ResultIcon.GetComponentInChildren<ItemIcon>()._ItemData._ItemCode;

        // "n0" adds group separators and no decimals, so 1234 shows as 1,234 under an English
        // culture.
        _ResultSlot.transform.FindChild("Count").GetComponent<UILabel>().text = Count.ToString("n0");
        _ResultName.text = MyUtil.GetItemName(ResultItemCode);
        #endregion

        _ReloadPending = true;
        // Started by name so that HideUI can stop it with StopCoroutine("ReloadInventory").
        StartCoroutine("ReloadInventory");
    }

    IEnumerator ReloadInventory()
    {
        yield return new WaitForSeconds(2.5f);
        _ReloadPending = false;
        MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().ReloadItemList();
    }

    public void HideUI()
    {
        if (_ReloadPending)
        {
            _ReloadPending = false;
            StopCoroutine("ReloadInventory");
            MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().ReloadItemList();
        }
        Destroy(gameObject);
    }
}
