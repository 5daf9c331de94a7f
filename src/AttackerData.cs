using UnityEngine;

/// <summary>
/// One hit as the target receives it. Damage 0 is a miss; a dodge sets it to 0.
/// </summary>
public class AttackerData
{
    public int Damage;
    public bool Critical;
    public bool _isBullet;
    public Unit AtkerUnit;
    public Vector3 AtkerPosition;
}
