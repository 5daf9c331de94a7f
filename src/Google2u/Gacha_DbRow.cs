/*
 * One Gacha_Db row: a trimmed item code and its probability as a float.
 */
namespace Google2u
{
    using System;

    [Serializable]
    public class Gacha_DbRow
    {
        public string _Get_ItemCode;
        public float _Get_Probability;

        public Gacha_DbRow(string __ID, string __Get_ItemCode, string __Get_Probability)
        {
            _Get_ItemCode = __Get_ItemCode.Trim();
            _Get_Probability = Google2uData.ToFloat(__Get_Probability, "_Get_Probability");
        }
    }
}
