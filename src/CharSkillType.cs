// Each name is the CharSkill coroutine that plays the skill.
public enum CharSkillType
{
    OneShot,
    AtkSpeedUp,
    ChainAttack
}
