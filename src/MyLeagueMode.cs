/// <summary>
/// League match formats: one against one, two against two, or free-for-all.
/// </summary>
public enum MyLeagueMode
{
    OneVsOne,
    TwoVsTwo,
    FreeForAll
}
