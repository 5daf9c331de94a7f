namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Boss_DbRow : IGoogle2uRow
    {
        public string _Action_Cool_Time;
        public List<string> _HP_100_Action;
        public List<int> _HP_100_Probability;
        public List<string> _HP_50_Action;
        public List<int> _HP_50_Probability;
        private static readonly string[] _Columns = { "_Action_Cool_Time", "_HP_100_Action", "_HP_100_Probability", "_HP_50_Action", "_HP_50_Probability" };

        public Boss_DbRow(string __ID, string __Action_Cool_Time, string __HP_100_Action, string __HP_100_Probability, string __HP_50_Action, string __HP_50_Probability)
        {
            _Action_Cool_Time = __Action_Cool_Time.Trim();
            _HP_100_Action = Google2uData.ToStringList(__HP_100_Action);
            _HP_100_Probability = Google2uData.ToIntList(__HP_100_Probability, "_HP_100_Probability");
            _HP_50_Action = Google2uData.ToStringList(__HP_50_Action);
            _HP_50_Probability = Google2uData.ToIntList(__HP_50_Probability, "_HP_50_Probability");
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
                case "_Action_Cool_Time": return _Action_Cool_Time.ToString();
                case "_HP_100_Action": return Google2uData.Join(_HP_100_Action);
                case "_HP_100_Probability": return Google2uData.Join(_HP_100_Probability);
                case "_HP_50_Action": return Google2uData.Join(_HP_50_Action);
                case "_HP_50_Probability": return Google2uData.Join(_HP_50_Probability);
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
