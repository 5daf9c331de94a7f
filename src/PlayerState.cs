/// <summary>
/// States of a player's unit: normal, dead, crying or frozen.
/// </summary>
public enum PlayerState
{
    Normal,
    Die,
    Cry,
    Freeze
}
