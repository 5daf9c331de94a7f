/// <summary>
/// Stage gimmick kinds; None is the default value of the enum.
/// </summary>
public enum MyGimmickType
{
    None,
    Gashi,
    LineMonster
}
