/*
 * Holds one parsed row of a quest table. The constructor trims each text cell and splits the two
 * reward cells on commas into lists. The IGoogle2uRow members then read the five stored columns
 * back as strings, by position or by column name, rejoining each list with commas. The ID argument
 * is accepted but never stored, so it is not one of the five columns.
 */
namespace Google2u {
    using System;
    using System.Collections.Generic;


    [Serializable]
    public class Quest_DbRow : IGoogle2uRow {
        public string _Quest_Code;
        public string _Goal;
        /// <summary>
        /// Each list keeps its pieces in the order they appear in the cell, and the constructor
        /// fills it once.
        /// </summary>
        public List<string> _Reward_Code;
        public List<string> _Reward_Count;
        public string _Reward_Exp;
        /// <summary>
        /// Every string argument except the ID is dereferenced, so a null cell throws
        /// NullReferenceException. RemoveEmptyEntries drops empty pieces before trimming, so a
        /// piece holding only whitespace survives as an empty string. For example, "a, ,b" splits
        /// to "a", " ", "b" and is stored as "a", "", "b".
        /// </summary>
        public Quest_DbRow(string __ID, string __Quest_Code, string __Goal, string __Reward_Code, string __Reward_Count, string __Reward_Exp) {
            _Reward_Code = new List<string>();
            _Reward_Count = new List<string>();
            _Quest_Code = __Quest_Code.Trim();
            _Goal = __Goal.Trim();
            string[] _Reward_CodeList = __Reward_Code.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _Reward_CodeList.Length; ++i) {
                _Reward_Code.Add(_Reward_CodeList[i].Trim());
            }
            string[] _Reward_CountList = __Reward_Count.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _Reward_CountList.Length; ++i) {
                _Reward_Count.Add(_Reward_CountList[i].Trim());
            }
            _Reward_Exp = __Reward_Exp.Trim();
        }
        #region IGoogle2uRow implementation
        /// <summary>
        /// Counts the five stored columns, so the indexer accepts indices 0 to 4.
        /// </summary>
        public int Length {
            get {
                return 5;
            }
        }
        public string this[int i] {
            get {
                return GetStringDataByIndex(i);
            }
        }
        public string GetStringDataByIndex(int index) {
            string ret = string.Empty;
            // The case order fixes each column's position and must agree with Length; any other
            // index returns the empty string. Lists are rejoined with bare commas, so a cell read
            // as "a, b" comes back as "a,b".
            switch (index) {
            case 0:
                ret = _Quest_Code.ToString();
                break;
            case 1:
                ret = _Goal.ToString();
                break;
            case 2:
                ret = string.Join(",", _Reward_Code.ToArray());
                break;
            case 3:
                ret = string.Join(",", _Reward_Count.ToArray());
                break;
            case 4:
                ret = _Reward_Exp.ToString();
                break;
            }
            return ret;
        }
        public string GetStringData(string colID) {
            string ret = string.Empty;
            // Column names keep their leading underscore and are matched case-sensitively. An
            // unknown name returns the empty string.
            switch (colID) {
            case "_Quest_Code":
                ret = _Quest_Code.ToString();
                break;
            case "_Goal":
                ret = _Goal.ToString();
                break;
            case "_Reward_Code":
                ret = string.Join(",", _Reward_Code.ToArray());
                break;
            case "_Reward_Count":
                ret = string.Join(",", _Reward_Count.ToArray());
                break;
            case "_Reward_Exp":
                ret = _Reward_Exp.ToString();
                break;
            }
            return ret;
        }
        public override string ToString() {
            string ret = string.Empty;
            ret += "{_Quest_Code : " + _Quest_Code.ToString() + "} ";
            ret += "{_Goal : " + _Goal.ToString() + "} ";
            ret += "{_Reward_Code : " + string.Join(",", _Reward_Code.ToArray()) + "} ";
            ret += "{_Reward_Count : " + string.Join(",", _Reward_Count.ToArray()) + "} ";
            ret += "{_Reward_Exp : " + _Reward_Exp.ToString() + "} ";
            return ret;
        }
        #endregion
    }
}
