/*
 * One equipped item of a ServerPlayer: its code, enchant count and crystal codes.
 */
using System.Collections.Generic;

public class ServerEquipItemData
{
    public string ItemCode;
    public int EnchantCount;
    public List<string> CrystalList = new List<string>();
}
