using UnityEngine;

/// <summary>
/// One boss move or jump: target position, jump height and duration.
/// </summary>
public struct MyActionData
{
    public float _Height;
    public Vector3 _Position;
    public float _Time;
}
