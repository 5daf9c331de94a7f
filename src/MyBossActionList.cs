/// <summary>
/// One step of a boss action, set in the inspector of BossAction.
/// </summary>
[System.Serializable]
public class MyBossActionList
{
    public BossActionType _ActionType;
    public float _Duration;
    public float _FinishDelay;
    public bool _Jump;
    public string _SkillCode;
    public float _MultyDamage = 1;
}
