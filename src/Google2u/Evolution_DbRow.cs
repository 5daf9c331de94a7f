/*
 * One Evolution_Db row: the enchant value and coin cost needed, plus two required items, each
 * given as a trimmed code and an int count.
 */
namespace Google2u
{
    using System;

    [Serializable]
    public class Evolution_DbRow
    {
        public int _Need_Enchant_Value;
        public int _Coin_Cost;
        public string _Need_Item_A_Code;
        public int _Need_Item_A_Count;
        public string _Need_Item_B_Code;
        public int _Need_Item_B_Count;

        public Evolution_DbRow(string __ID, string __Need_Enchant_Value, string __Coin_Cost, string __Need_Item_A_Code, string __Need_Item_A_Count, string __Need_Item_B_Code, string __Need_Item_B_Count)
        {
            _Need_Enchant_Value = Google2uData.ToInt(__Need_Enchant_Value, "_Need_Enchant_Value");
            _Coin_Cost = Google2uData.ToInt(__Coin_Cost, "_Coin_Cost");
            _Need_Item_A_Code = __Need_Item_A_Code.Trim();
            // A count cell that is empty or not a number becomes 0, and an error is logged.
            _Need_Item_A_Count = Google2uData.ToInt(__Need_Item_A_Count, "_Need_Item_A_Count");
            _Need_Item_B_Code = __Need_Item_B_Code.Trim();
            _Need_Item_B_Count = Google2uData.ToInt(__Need_Item_B_Count, "_Need_Item_B_Count");
        }
    }
}
