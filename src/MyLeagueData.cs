/*
 * Keeps the league record in ObscuredTypes fields and converts it to and from the plain-typed
 * Decryption class. Both classes declare the same ten fields with the same defaults: level 1 and
 * empty date strings. Each conversion method assigns all ten in one object initializer, so a round
 * trip gives back the same values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// League progress: level and experience, wins and losses of the season, titles, and the free
/// entries with their refill time.
/// </summary>
[System.Serializable]
public class MyLeagueData
{
    /// <summary>
    /// Level starts at 1, not 0, in this class and in Decryption alike.
    /// </summary>
    public ObscuredInt _Lv = 1;
    public ObscuredInt _Exp;
    public ObscuredInt _WinCount;
    public ObscuredInt _LoseCount;
    public ObscuredInt _TitleCode;
    public ObscuredInt _MaxTitleCode;
    public ObscuredInt _FreeEnterCount;
    public ObscuredInt _ResetFreeEnterCount;
    /// <summary>
    /// Both dates pass through as plain strings; neither conversion parses or checks them.
    /// </summary>
    public ObscuredString _StartDate = string.Empty;
    public ObscuredString _FreeEnterStartTime = string.Empty;

    /// <summary>
    /// Returns a new Decryption, so changing it does not touch this object's fields.
    /// </summary>
    public Decryption GetDectryption()
    {
        return new Decryption
        {
            _Lv = _Lv,
            _Exp = _Exp,
            _WinCount = _WinCount,
            _LoseCount = _LoseCount,
            _TitleCode = _TitleCode,
            _MaxTitleCode = _MaxTitleCode,
            _FreeEnterCount = _FreeEnterCount,
            _ResetFreeEnterCount = _ResetFreeEnterCount,
            _StartDate = _StartDate,
            _FreeEnterStartTime = _FreeEnterStartTime
        };
    }

    public class Decryption
    {
        public int _Lv = 1;
        public int _Exp;
        public int _WinCount;
        public int _LoseCount;
        public int _TitleCode;
        public int _MaxTitleCode;
        public int _FreeEnterCount;
        public int _ResetFreeEnterCount;
        public string _StartDate = string.Empty;
        public string _FreeEnterStartTime = string.Empty;

        public Decryption()
        {
        }

        /// <summary>
        /// A field added to both classes must also go into this initializer and GetDectryption, or
        /// it resets to its default on each round trip.
        /// </summary>
        public MyLeagueData GetEncryption()
        {
            return new MyLeagueData
            {
                _Lv = _Lv,
                _Exp = _Exp,
                _WinCount = _WinCount,
                _LoseCount = _LoseCount,
                _TitleCode = _TitleCode,
                _MaxTitleCode = _MaxTitleCode,
                _FreeEnterCount = _FreeEnterCount,
                _ResetFreeEnterCount = _ResetFreeEnterCount,
                _StartDate = _StartDate,
                _FreeEnterStartTime = _FreeEnterStartTime
            };
        }
    }
}
