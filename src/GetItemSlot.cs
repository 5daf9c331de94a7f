/*
 * Fills one reward slot: it makes an item icon under _ItemSlot, shows it as a sprite with the
 * unique marker hidden, and writes the item's name.
 */
using UnityEngine;

public class GetItemSlot : MonoBehaviour
{
    public GameObject _ItemSlot;
    public UILabel _ItemNameLabel;
    public void SetItemData(ItemData ItemData)
    {
        GameObject Item = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemSlot);
        ItemIcon _ItemIcon = Item.GetComponent<ItemIcon>();
        _ItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, ItemData);
        _ItemIcon.HideUnique();
        _ItemNameLabel.text = MyUtil.GetItemName(ItemData);
    }
}
