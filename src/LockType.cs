/// <summary>
/// Kinds of lock: one tied to stage, one to blacksmith level.
/// </summary>
public enum LockType
{
    Stage,
    BlackSmithLv
}
