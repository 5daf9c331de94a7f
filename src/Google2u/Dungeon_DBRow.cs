namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Dungeon_DBRow : IGoogle2uRow
    {
        public string _Need_StageCode;
        public int _Special_Reward;
        public string _Gacha_Code;
        public string _Monster_Count;
        private static readonly string[] _Columns = { "_Need_StageCode", "_Special_Reward", "_Gacha_Code", "_Monster_Count" };

        public Dungeon_DBRow(string __ID, string __Need_StageCode, string __Special_Reward, string __Gacha_Code, string __Monster_Count)
        {
            _Need_StageCode = __Need_StageCode.Trim();
            _Special_Reward = Google2uData.ToInt(__Special_Reward, "_Special_Reward");
            _Gacha_Code = __Gacha_Code.Trim();
            _Monster_Count = __Monster_Count.Trim();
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
                case "_Need_StageCode": return _Need_StageCode.ToString();
                case "_Special_Reward": return _Special_Reward.ToString();
                case "_Gacha_Code": return _Gacha_Code.ToString();
                case "_Monster_Count": return _Monster_Count.ToString();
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
