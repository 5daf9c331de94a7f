/*
 * Fills a found-item panel: an item icon is made under _ItemPos and set up as a sprite with its
 * unique and passive markers hidden, and the item's name goes to _ItemName.
 */
using UnityEngine;

public class FindItemUI : MonoBehaviour
{
    public GameObject _ItemPos;
    public UILabel _ItemName;
    public UILabel _ItemInfo;

    public void SetItemData(ItemData ItemData)
    {
        GameObject Item = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos);
        ItemIcon _ItemIcon = Item.GetComponent<ItemIcon>();
        _ItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, ItemData);
        _ItemIcon.HideUnique();
        _ItemIcon.HideAdditivePassiveIcon();
        _ItemName.text = MyUtil.GetItemName(ItemData);
    }



}
