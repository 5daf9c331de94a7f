/*
 * One BlackSmith_Db row built from its text cells. Each numeric cell goes through Google2uData,
 * which logs an error and stores 0 when a cell fails to parse. The two cost cells stay trimmed
 * text.
 */
namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class BlackSmith_DbRow
    {
        public int _Stamina;
        public int _Max_Exp;
        public int _Reset_Stamina_Cost;
        public float _Make_Probability;
        public string _BP_Cost;
        public string _Cost;
        public List<string> _EquipmentList;
        public List<float> _Probability;

        public BlackSmith_DbRow(string __ID, string __Stamina, string __Max_Exp, string __Reset_Stamina_Cost, string __Make_Probability, string __BP_Cost, string __Cost, string __EquipmentList, string __Probability)
        {
            _Stamina = Google2uData.ToInt(__Stamina, "_Stamina");
            _Max_Exp = Google2uData.ToInt(__Max_Exp, "_Max_Exp");
            _Reset_Stamina_Cost = Google2uData.ToInt(__Reset_Stamina_Cost, "_Reset_Stamina_Cost");
            _Make_Probability = Google2uData.ToFloat(__Make_Probability, "_Make_Probability");
            _BP_Cost = __BP_Cost.Trim();
            _Cost = __Cost.Trim();
            _EquipmentList = Google2uData.ToStringList(__EquipmentList);
            // A probability entry that fails to parse becomes NaN in its slot, so the list keeps
            // one entry per comma-separated value.
            _Probability = Google2uData.ToFloatList(__Probability, "_Probability");
        }
    }
}
