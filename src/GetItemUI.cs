/*
 * Popup that announces an obtained reward. On Awake it destroys the first GetItemUI found under
 * the main UI. Callers then fill it with a currency amount, an ItemData, or an item code and
 * count.
 */
using UnityEngine;

public class GetItemUI : MonoBehaviour
{
    public GameObject _ItemPos;
    public UILabel _TextLabel;

    protected void Awake()
    {
        GetItemUI _OldUI = MyUtil.GetMainUI().GetComponentInChildren<GetItemUI>();

        if (_OldUI != null)
        {
            Destroy(_OldUI.gameObject);
        }
    }

    public void SetCashAndCoin(string sender, int Count)
    {
        // sender names a child under "UI/". For example, "Coin" activates "UI/Coin" and writes the
        // formatted Count to "UI/CoinCount".
        Transform _SenderTransform = base.transform.FindChild("UI/" + sender);
        _SenderTransform.gameObject.SetActive(true);

        _SenderTransform = base.transform.FindChild("UI/" + sender + "Count");
        _SenderTransform.GetComponent<UILabel>().text = Count.ToString("n0");
    }

    public void SetItemData(ItemData sender)
    {
        _TextLabel.text = MyUtil.GetLocalizeTextWithKey("Get_Item_01", MyUtil.GetItemName(sender));

        GameObject _IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos);
        ItemIcon _ItemIcon = _IconObj.GetComponent<ItemIcon>();

        _ItemIcon.SetItemIconWithItemData(MyItemIconType.SpriteWithCount, sender);
        // The buff marker is hidden on icons in this popup.
        _ItemIcon.HideBuffSprite();
    }

    public void SetItemCode(string ItemCode, int Count)
    {
        _TextLabel.text = MyUtil.GetLocalizeTextWithKey("Get_Item_01", MyUtil.GetItemName(ItemCode));

        GameObject _IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos);
        ItemIcon _ItemIcon = _IconObj.GetComponent<ItemIcon>();

        _ItemIcon.SetItemIconWithItemCode(MyItemIconType.SpriteWithCount, ItemCode, Count);
        _ItemIcon.HideBuffSprite();
    }
}
