// The number is sent to the server and builds the key "ActionAlarm_Type_<n>".
public enum ActionAlarmType
{
    Gacha,
    Enchant,
    Dungeon,
    Revalue,
    PotalClear,
    Purchase_A,
    Purchase_B,
    League,
    MakeEquipment,
    BlackSmith
}
