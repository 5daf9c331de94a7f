/// <summary>
/// Holds one passive's name and value as strings, both empty by default.
/// </summary>
public class AdditivePassiveInfo
{
    public string _PassiveName = string.Empty;
    public string _Value = string.Empty;
}
