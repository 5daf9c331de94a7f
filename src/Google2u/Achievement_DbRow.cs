namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Achievement_DbRow : IGoogle2uRow
    {
        public string _Name;
        public List<int> _Goal;
        public List<int> _Reward;
        private static readonly string[] _Columns = { "_Name", "_Goal", "_Reward" };

        public Achievement_DbRow(string __ID, string __Name, string __Goal, string __Reward)
        {
            _Name = __Name.Trim();
            _Goal = Google2uData.ToIntList(__Goal, "_Goal");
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
                case "_Name": return _Name.ToString();
                case "_Goal": return Google2uData.Join(_Goal);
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
