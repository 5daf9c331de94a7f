namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class BlackSmith_DbRow : IGoogle2uRow
    {
        public int _Stamina;
        public int _Max_Exp;
        public int _Reset_Stamina_Cost;
        public float _Make_Probability;
        public string _BP_Cost;
        public string _Cost;
        public List<string> _EquipmentList;
        public List<float> _Probability;
        private static readonly string[] _Columns = { "_Stamina", "_Max_Exp", "_Reset_Stamina_Cost", "_Make_Probability", "_BP_Cost", "_Cost", "_EquipmentList", "_Probability" };

        public BlackSmith_DbRow(string __ID, string __Stamina, string __Max_Exp, string __Reset_Stamina_Cost, string __Make_Probability, string __BP_Cost, string __Cost, string __EquipmentList, string __Probability)
        {
            _Stamina = Google2uData.ToInt(__Stamina, "_Stamina");
            _Max_Exp = Google2uData.ToInt(__Max_Exp, "_Max_Exp");
            _Reset_Stamina_Cost = Google2uData.ToInt(__Reset_Stamina_Cost, "_Reset_Stamina_Cost");
            _Make_Probability = Google2uData.ToFloat(__Make_Probability, "_Make_Probability");
            _BP_Cost = __BP_Cost.Trim();
            _Cost = __Cost.Trim();
            _EquipmentList = Google2uData.ToStringList(__EquipmentList);
            _Probability = Google2uData.ToFloatList(__Probability, "_Probability");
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
                case "_Stamina": return _Stamina.ToString();
                case "_Max_Exp": return _Max_Exp.ToString();
                case "_Reset_Stamina_Cost": return _Reset_Stamina_Cost.ToString();
                case "_Make_Probability": return _Make_Probability.ToString();
                case "_BP_Cost": return _BP_Cost.ToString();
                case "_Cost": return _Cost.ToString();
                case "_EquipmentList": return Google2uData.Join(_EquipmentList);
                case "_Probability": return Google2uData.Join(_Probability);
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
