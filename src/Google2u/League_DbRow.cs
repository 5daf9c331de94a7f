/*
 * Holds one parsed League_Db row. The constructor trims the icon sprite name, then hands the max
 * experience cell and the three list cells to Google2uData's ToInt and ToIntList, passing each
 * field's own name with its text.
 */
namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class League_DbRow
    {
        public string _IconSprite;
        public int _MaxExp;
        public List<int> _GetExp;
        public List<int> _RankRange;
        public List<int> _Reward;

        public League_DbRow(string __ID, string __IconSprite, string __MaxExp, string __GetExp, string __RankRange, string __Reward)
        {
            _IconSprite = __IconSprite.Trim();
            _MaxExp = Google2uData.ToInt(__MaxExp, "_MaxExp");
            _GetExp = Google2uData.ToIntList(__GetExp, "_GetExp");
            _RankRange = Google2uData.ToIntList(__RankRange, "_RankRange");
            _Reward = Google2uData.ToIntList(__Reward, "_Reward");
        }
    }
}
