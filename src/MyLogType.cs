/// <summary>
/// Kinds of log entry: system messages and gains of items or equipment.
/// </summary>
public enum MyLogType
{
    System,
    GetItem,
    GetEquipment
}
