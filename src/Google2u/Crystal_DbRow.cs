namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Crystal_DbRow : IGoogle2uRow
    {
        public string _PassiveType;
        public string _Value;
        public int _Equip_Cost;
        private static readonly string[] _Columns = { "_PassiveType", "_Value", "_Equip_Cost" };

        public Crystal_DbRow(string __ID, string __PassiveType, string __Value, string __Equip_Cost)
        {
            _PassiveType = __PassiveType.Trim();
            _Value = __Value.Trim();
            _Equip_Cost = Google2uData.ToInt(__Equip_Cost, "_Equip_Cost");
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
                case "_PassiveType": return _PassiveType.ToString();
                case "_Value": return _Value.ToString();
                case "_Equip_Cost": return _Equip_Cost.ToString();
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
