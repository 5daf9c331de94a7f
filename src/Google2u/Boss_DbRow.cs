/*
 * One Boss_Db row: the cooldown stays trimmed text, and each HP band has an action list and a
 * probability list.
 */
namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Boss_DbRow
    {
        public string _Action_Cool_Time;
        public List<string> _HP_100_Action;
        public List<int> _HP_100_Probability;
        public List<string> _HP_50_Action;
        public List<int> _HP_50_Probability;

        public Boss_DbRow(string __ID, string __Action_Cool_Time, string __HP_100_Action, string __HP_100_Probability, string __HP_50_Action, string __HP_50_Probability)
        {
            _Action_Cool_Time = __Action_Cool_Time.Trim();
            _HP_100_Action = Google2uData.ToStringList(__HP_100_Action);
            // Actions and probabilities are parsed separately, and nothing here compares the
            // lengths of the two lists.
            _HP_100_Probability = Google2uData.ToIntList(__HP_100_Probability, "_HP_100_Probability");
            _HP_50_Action = Google2uData.ToStringList(__HP_50_Action);
            _HP_50_Probability = Google2uData.ToIntList(__HP_50_Probability, "_HP_50_Probability");
        }
    }
}
