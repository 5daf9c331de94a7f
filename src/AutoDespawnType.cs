/// <summary>
/// Three despawn modes, None first, valued 0 to 2 in order.
/// </summary>
public enum AutoDespawnType
{
    None,
    UIPool,
    ObjectPool
}
