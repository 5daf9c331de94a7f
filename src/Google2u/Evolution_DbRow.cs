namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Evolution_DbRow : IGoogle2uRow
    {
        public int _Need_Enchant_Value;
        public int _Coin_Cost;
        public string _Need_Item_A_Code;
        public int _Need_Item_A_Count;
        public string _Need_Item_B_Code;
        public int _Need_Item_B_Count;
        private static readonly string[] _Columns = { "_Need_Enchant_Value", "_Coin_Cost", "_Need_Item_A_Code", "_Need_Item_A_Count", "_Need_Item_B_Code", "_Need_Item_B_Count" };

        public Evolution_DbRow(string __ID, string __Need_Enchant_Value, string __Coin_Cost, string __Need_Item_A_Code, string __Need_Item_A_Count, string __Need_Item_B_Code, string __Need_Item_B_Count)
        {
            _Need_Enchant_Value = Google2uData.ToInt(__Need_Enchant_Value, "_Need_Enchant_Value");
            _Coin_Cost = Google2uData.ToInt(__Coin_Cost, "_Coin_Cost");
            _Need_Item_A_Code = __Need_Item_A_Code.Trim();
            _Need_Item_A_Count = Google2uData.ToInt(__Need_Item_A_Count, "_Need_Item_A_Count");
            _Need_Item_B_Code = __Need_Item_B_Code.Trim();
            _Need_Item_B_Count = Google2uData.ToInt(__Need_Item_B_Count, "_Need_Item_B_Count");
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
                case "_Need_Enchant_Value": return _Need_Enchant_Value.ToString();
                case "_Coin_Cost": return _Coin_Cost.ToString();
                case "_Need_Item_A_Code": return _Need_Item_A_Code.ToString();
                case "_Need_Item_A_Count": return _Need_Item_A_Count.ToString();
                case "_Need_Item_B_Code": return _Need_Item_B_Code.ToString();
                case "_Need_Item_B_Count": return _Need_Item_B_Count.ToString();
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
