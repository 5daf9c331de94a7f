/// <summary>
/// Three shop states for a character, valued 0 to 2 in order.
/// </summary>
public enum CharShopState
{
    NoGet,
    Get,
    Equip
}
