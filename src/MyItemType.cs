// Names are the Item_Db "_Type" strings and are saved by name;
// Weapon_90 is the weapon slot as Player names it.
public enum MyItemType
{
    None,
    Weapon,
    Shield,
    Accessori,
    HpPotion,
    Skill,
    Consume,
    Material,
    Crystal,
    Piece,
    Weapon_90 = Weapon
}
