/*
 * Stores an achievement's progress in ObscuredTypes fields and converts it to and from Decryption,
 * a plain-typed class with the same five fields and defaults. Each conversion builds a new object
 * in an object initializer, using the library's implicit conversions between obscured and plain
 * types.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Progress of one achievement: its current value, the goal of its current level, and whether
/// every level is done.
/// </summary>
[System.Serializable]
public class MyAchievementData
{
    public ObscuredString _AchievementCode = string.Empty;
    public ObscuredInt _CurrentValue;
    public ObscuredInt _Goal;
    /// <summary>
    /// Level starts at 1 in both classes, so a fresh record converts as level 1.
    /// </summary>
    public ObscuredInt _Lv = 1;
    public ObscuredBool _Done;

    public Decryption GetDectryption()
    {
        return new Decryption
        {
            _AchievementCode = _AchievementCode,
            _CurrentValue = _CurrentValue,
            _Goal = _Goal,
            _Lv = _Lv,
            _Done = _Done
        };
    }

    /// <summary>
    /// A field added to one class must be added to both initializers, or it falls back to its
    /// default on a round trip.
    /// </summary>
    public class Decryption
    {
        public string _AchievementCode = string.Empty;
        public int _CurrentValue;
        public int _Goal;
        public int _Lv = 1;
        public bool _Done;

        public Decryption()
        {
        }

        public MyAchievementData GetEncryption()
        {
            return new MyAchievementData
            {
                _AchievementCode = _AchievementCode,
                _CurrentValue = _CurrentValue,
                _Goal = _Goal,
                _Lv = _Lv,
                _Done = _Done
            };
        }
    }
}
