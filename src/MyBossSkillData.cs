// What a boss skill step passes to the unit's StartBossSkill coroutine.
public struct MyBossSkillData
{
    public string _SkillCode;
    public float _MultyDamage;
}
