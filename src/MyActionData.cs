/*
 * Bundles one action step: a height, a position and a time.
 */
using UnityEngine;

public struct MyActionData
{
    public float _Height;
    public Vector3 _Position;
    public float _Time;
}
