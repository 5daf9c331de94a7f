using System.Collections.Generic;

/// <summary>
/// One equipped item of a ServerPlayer: code, enchant count and crystal codes.
/// </summary>
public class ServerEquipItemData
{
    public string ItemCode;
    public int EnchantCount;
    public List<string> CrystalList = new List<string>();
}
