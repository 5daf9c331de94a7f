namespace MyUnityLib
{
    // Only infinity slots set it; every other slot keeps the default.
    public enum StageType
    {
        Normal,
        Infinity
    }
}
