/// <summary>
/// Pet kinds; Coin, the only value, marks pets that pick up coins and items.
/// </summary>
public enum PetType
{
    Coin
}
