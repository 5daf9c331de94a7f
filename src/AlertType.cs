/// <summary>
/// Three alert kinds, valued 0 to 2 in declared order.
/// </summary>
public enum AlertType
{
    Normal,
    Red,
    AutoHide
}
