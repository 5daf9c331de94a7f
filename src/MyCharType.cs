// My and MyChar name the player's own units.
public enum MyCharType
{
    Player,
    Monster,
    Boss,
    Hero,
    Pet,
    FreeForAll,
    My = Player,
    MyChar = Player
}
