// One value for the story stage, which the files call Normal, Story or Adventure.
public enum StageMode
{
    Normal,
    Story = Normal,
    Adventure = Normal,
    Delivery,
    Infinity,
    Dungeon,
    League
}
