/// <summary>
/// Icon display modes: sprite alone, or sprite with a count.
/// </summary>
public enum MyItemIconType
{
    Sprite,
    SpriteWithCount
}
