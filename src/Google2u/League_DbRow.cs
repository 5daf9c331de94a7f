namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class League_DbRow : IGoogle2uRow
    {
        public string _IconSprite;
        public int _MaxExp;
        public List<int> _GetExp;
        public List<int> _RankRange;
        public List<int> _Reward;
        private static readonly string[] _Columns = { "_IconSprite", "_MaxExp", "_GetExp", "_RankRange", "_Reward" };

        public League_DbRow(string __ID, string __IconSprite, string __MaxExp, string __GetExp, string __RankRange, string __Reward)
        {
            _IconSprite = __IconSprite.Trim();
            _MaxExp = Google2uData.ToInt(__MaxExp, "_MaxExp");
            _GetExp = Google2uData.ToIntList(__GetExp, "_GetExp");
            _RankRange = Google2uData.ToIntList(__RankRange, "_RankRange");
            _Reward = Google2uData.ToIntList(__Reward, "_Reward");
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
                case "_IconSprite": return _IconSprite.ToString();
                case "_MaxExp": return _MaxExp.ToString();
                case "_GetExp": return Google2uData.Join(_GetExp);
                case "_RankRange": return Google2uData.Join(_RankRange);
                case "_Reward": return Google2uData.Join(_Reward);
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
