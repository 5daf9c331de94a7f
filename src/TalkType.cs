/// <summary>
/// The two kinds of talk, Master and People.
/// </summary>
public enum TalkType
{
    Master,
    People
}
