namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Delivery_DbRow : IGoogle2uRow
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
        private static readonly string[] _Columns = { "_StageList", "_Reward_Coin", "_Reward_Key", "_Bullet_Time", "_Homing_Bullet_Time", "_Max_Homing_Bullet_Count", "_Inc_Level", "_Add_UserLv", "_IncMonsterCount" };

        public Delivery_DbRow(string __ID, string __StageList, string __Reward_Coin, string __Reward_Key, string __Bullet_Time, string __Homing_Bullet_Time, string __Max_Homing_Bullet_Count, string __Inc_Level, string __Add_UserLv, string __IncMonsterCount)
        {
            _StageList = __StageList.Trim();
            _Reward_Coin = __Reward_Coin.Trim();
            _Reward_Key = __Reward_Key.Trim();
            _Bullet_Time = __Bullet_Time.Trim();
            _Homing_Bullet_Time = __Homing_Bullet_Time.Trim();
            _Max_Homing_Bullet_Count = Google2uData.ToInt(__Max_Homing_Bullet_Count, "_Max_Homing_Bullet_Count");
            _Inc_Level = Google2uData.ToInt(__Inc_Level, "_Inc_Level");
            _Add_UserLv = Google2uData.ToFloat(__Add_UserLv, "_Add_UserLv");
            _IncMonsterCount = Google2uData.ToInt(__IncMonsterCount, "_IncMonsterCount");
        }

        public int Length
        {
            get { return _Columns.Length; }
        }

        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }

        public string GetStringDataByIndex(int index)
        {
            return index >= 0 && index < _Columns.Length ? GetStringData(_Columns[index]) : string.Empty;
        }

        public string GetStringData(string colID)
        {
            switch (colID)
            {
                case "_StageList": return _StageList.ToString();
                case "_Reward_Coin": return _Reward_Coin.ToString();
                case "_Reward_Key": return _Reward_Key.ToString();
                case "_Bullet_Time": return _Bullet_Time.ToString();
                case "_Homing_Bullet_Time": return _Homing_Bullet_Time.ToString();
                case "_Max_Homing_Bullet_Count": return _Max_Homing_Bullet_Count.ToString();
                case "_Inc_Level": return _Inc_Level.ToString();
                case "_Add_UserLv": return _Add_UserLv.ToString();
                case "_IncMonsterCount": return _IncMonsterCount.ToString();
            }
            return string.Empty;
        }

        public override string ToString()
        {
            string _s = string.Empty;
            for (int i = 0; i < _Columns.Length; i++)
            {
                _s += "{" + _Columns[i] + " : " + GetStringData(_Columns[i]) + "} ";
            }
            return _s;
        }
    }
}
