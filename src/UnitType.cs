// Names for the player's own unit type, compared with Unit._Type.
public static class UnitType
{
    public const MyCharType Player = MyCharType.Player;
    public const MyCharType User = MyCharType.Player;
}
