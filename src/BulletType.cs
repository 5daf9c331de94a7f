/// <summary>
/// Three bullet kinds, valued 0 to 2 in declared order.
/// </summary>
public enum BulletType
{
    Normal,
    Homming,
    Blank
}
