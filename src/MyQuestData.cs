/*
 * Holds the daily quest with its numbers and codes in obscured types and converts it to and from a
 * plain copy. GetDectryption fills a new Decryption field by field, and its GetEncryption builds a
 * new MyQuestData the same way. A field added to one class must be copied in both methods, or a
 * round trip drops it.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The daily quest: what to do (and on which monster prefab, for the kill quest), progress,
/// goal and reward, plus how many quests were finished today.
/// </summary>
[System.Serializable]
public class MyQuestData
{
    /// <summary>
    /// The quest kind is a plain enum in both forms; only the other fields are obscured.
    /// </summary>
    public MyQuestCode _QuestCode;
    public ObscuredString _DetailCode = string.Empty;
    public ObscuredInt _CurrentValue;
    public ObscuredInt _Goal;
    public ObscuredInt _RewardExp;
    public ObscuredString _RewardItemCode = string.Empty;
    public ObscuredInt _RewardCount;
    public ObscuredInt _CompleteQuestCount;

    /// <summary>
    /// Returns a new object on each call, so edits to it leave this quest unchanged until they are
    /// written back through GetEncryption.
    /// </summary>
    public Decryption GetDectryption()
    {
        return new Decryption
        {
            _QuestCode = _QuestCode,
            _DetailCode = _DetailCode,
            _CurrentValue = _CurrentValue,
            _Goal = _Goal,
            _RewardExp = _RewardExp,
            _RewardItemCode = _RewardItemCode,
            _RewardCount = _RewardCount,
            _CompleteQuestCount = _CompleteQuestCount
        };
    }

    public class Decryption
    {
        public MyQuestCode _QuestCode;
        public string _DetailCode = string.Empty;
        public int _CurrentValue;
        public int _Goal;
        public int _RewardExp;
        public string _RewardItemCode = string.Empty;
        public int _RewardCount;
        public int _CompleteQuestCount;

        public Decryption()
        {
        }

        public MyQuestData GetEncryption()
        {
            return new MyQuestData
            {
                _QuestCode = _QuestCode,
                _DetailCode = _DetailCode,
                _CurrentValue = _CurrentValue,
                _Goal = _Goal,
                _RewardExp = _RewardExp,
                _RewardItemCode = _RewardItemCode,
                _RewardCount = _RewardCount,
                _CompleteQuestCount = _CompleteQuestCount
            };
        }
    }
}
