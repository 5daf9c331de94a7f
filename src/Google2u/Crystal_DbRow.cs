/*
 * One Crystal_Db row: the passive type and value stay trimmed text, and the equip cost is an int.
 */
namespace Google2u
{
    using System;

    [Serializable]
    public class Crystal_DbRow
    {
        public string _PassiveType;
        public string _Value;
        public int _Equip_Cost;

        public Crystal_DbRow(string __ID, string __PassiveType, string __Value, string __Equip_Cost)
        {
            _PassiveType = __PassiveType.Trim();
            _Value = __Value.Trim();
            _Equip_Cost = Google2uData.ToInt(__Equip_Cost, "_Equip_Cost");
        }
    }
}
