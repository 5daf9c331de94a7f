using System.Collections.Generic;

/// <summary>
/// A player as stored on the league and lobby servers (JSON). The field names are the JSON keys.
/// </summary>
public class ServerPlayer
{
    public int RankPoint;
    public int Lv;
    public int TitleCode;
    public string _UniqueID;
    public string SkinCode;
    public string Nick;
    public Passive.Decryption Passive;
    public string _PlayTime;
    public List<ServerEquipItemData> EquipItemData = new List<ServerEquipItemData>();
}
