/// <summary>
/// Display text of one crystal bonus: its name and its value.
/// </summary>
public class AdditivePassiveInfo
{
    public string _PassiveName = string.Empty;
    public string _Value = string.Empty;
}
