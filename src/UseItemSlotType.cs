// UseItemMgr makes potion slots as Hp, UseItemSlot checks HpPotion.
public enum UseItemSlotType
{
    HpPotion,
    Skill,
    Hp = HpPotion
}
