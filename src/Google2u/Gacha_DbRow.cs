namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Gacha_DbRow : IGoogle2uRow
    {
        public string _Get_ItemCode;
        public float _Get_Probability;
        private static readonly string[] _Columns = { "_Get_ItemCode", "_Get_Probability" };

        public Gacha_DbRow(string __ID, string __Get_ItemCode, string __Get_Probability)
        {
            _Get_ItemCode = __Get_ItemCode.Trim();
            _Get_Probability = Google2uData.ToFloat(__Get_Probability, "_Get_Probability");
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
                case "_Get_ItemCode": return _Get_ItemCode.ToString();
                case "_Get_Probability": return _Get_Probability.ToString();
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
