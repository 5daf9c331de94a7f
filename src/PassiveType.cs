// Names are the data tables' passive type strings.
public enum PassiveType
{
    ATK,
    DEF,
    HP,
    MaxHP,
    IncMaxHP,
    ATKSpeed,
    CRI,
    IncATK,
    IncDEF,
    IncMoveSpeed,
    IncCRIDamage,
    IncCoin,
    BossAddDamage,
    DecBulletDamage,
    DoubleDamage,
    Penetration,
    Miss,
    IncSkillLv,
    UniquePoint
}
