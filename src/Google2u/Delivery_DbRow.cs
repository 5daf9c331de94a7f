/*
 * One Delivery_Db row. The stage list, rewards and bullet times stay trimmed text, while counts,
 * level steps and the user-level addition are parsed as numbers.
 */
namespace Google2u
{
    using System;

    [Serializable]
    public class Delivery_DbRow
    {
        public string _StageList;
        public string _Reward_Coin;
        public string _Reward_Key;
        public string _Bullet_Time;
        public string _Homing_Bullet_Time;
        public int _Max_Homing_Bullet_Count;
        public int _Inc_Level;
        public float _Add_UserLv;
        public int _IncMonsterCount;

        public Delivery_DbRow(string __ID, string __StageList, string __Reward_Coin, string __Reward_Key, string __Bullet_Time, string __Homing_Bullet_Time, string __Max_Homing_Bullet_Count, string __Inc_Level, string __Add_UserLv, string __IncMonsterCount)
        {
            _StageList = __StageList.Trim();
            _Reward_Coin = __Reward_Coin.Trim();
            _Reward_Key = __Reward_Key.Trim();
            // Both bullet time cells are kept as text, not numbers, so any parsing of them happens
            // in the code that reads them.
            _Bullet_Time = __Bullet_Time.Trim();
            _Homing_Bullet_Time = __Homing_Bullet_Time.Trim();
            _Max_Homing_Bullet_Count = Google2uData.ToInt(__Max_Homing_Bullet_Count, "_Max_Homing_Bullet_Count");
            _Inc_Level = Google2uData.ToInt(__Inc_Level, "_Inc_Level");
            // This is the only float column in the row; it uses the invariant culture, so '.' is
            // the decimal point.
            _Add_UserLv = Google2uData.ToFloat(__Add_UserLv, "_Add_UserLv");
            _IncMonsterCount = Google2uData.ToInt(__IncMonsterCount, "_IncMonsterCount");
        }
    }
}
