/*
 * One Achievement_Db row: the name is trimmed, and the goal and reward cells become integer lists,
 * so "10,50" gives [10, 50].
 */
namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Achievement_DbRow
    {
        public string _Name;
        public List<int> _Goal;
        public List<int> _Reward;

        public Achievement_DbRow(string __ID, string __Name, string __Goal, string __Reward)
        {
            _Name = __Name.Trim();
            _Goal = Google2uData.ToIntList(__Goal, "_Goal");
            _Reward = Google2uData.ToIntList(__Reward, "_Reward");
        }
    }
}
