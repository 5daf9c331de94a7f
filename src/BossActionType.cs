/// <summary>
/// Six boss action kinds, valued 0 to 5 in declared order.
/// </summary>
public enum BossActionType
{
    GotoPlayer,
    Goto,
    Groggy,
    Wait,
    SafeMode,
    Skill
}
