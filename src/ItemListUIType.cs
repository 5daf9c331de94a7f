/// <summary>
/// Two modes of item list UI: equip items, or equip potions and skills.
/// </summary>
public enum ItemListUIType
{
    EquipItem,
    EquipPotionSkill
}
