/// <summary>
/// Face states a character can show: normal or wow.
/// </summary>
public enum MyFaceState
{
    Normal,
    Wow
}
