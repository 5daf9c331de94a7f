/*
 * One Dungeon_DB row: the stage code, gacha code and monster count stay trimmed text, and only the
 * special reward is parsed as an int.
 */
namespace Google2u
{
    using System;

    [Serializable]
    public class Dungeon_DBRow
    {
        public string _Need_StageCode;
        public int _Special_Reward;
        public string _Gacha_Code;
        public string _Monster_Count;

        public Dungeon_DBRow(string __ID, string __Need_StageCode, string __Special_Reward, string __Gacha_Code, string __Monster_Count)
        {
            _Need_StageCode = __Need_StageCode.Trim();
            _Special_Reward = Google2uData.ToInt(__Special_Reward, "_Special_Reward");
            _Gacha_Code = __Gacha_Code.Trim();
            _Monster_Count = __Monster_Count.Trim();
        }
    }
}
