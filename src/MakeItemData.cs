/*
 * Holds a cost, a max BP, a result item code and a secret flag as obscured values. GetDectryption
 * and Decryption.GetEncryption copy these four values between the obscured and plain forms, and
 * Clear resets them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MakeItemData
{
    public ObscuredInt _MaxBP;
    public ObscuredInt _Cost;
    public ObscuredString _ResultItemCode;
    public ObscuredBool _Secret;

    public MakeItemData()
    {
    }

    /// <summary>
    /// Resets the values in place to zero, empty string and false, so any code holding this object
    /// sees the cleared values without needing a new instance.
    /// </summary>
    public void Clear()
    {
        _Cost = 0;
        _MaxBP = 0;
        _ResultItemCode = string.Empty;
        _Secret = false;
    }

    public MakeItemData.Decryption GetDectryption()
    {
        return new MakeItemData.Decryption()
        {
            _Cost = _Cost
                    , _MaxBP = _MaxBP
                    , _ResultItemCode = _ResultItemCode
                    , _Secret = _Secret
        };
    }

    public class Decryption
    {
        public int _MaxBP;
        public int _Cost;
        public string _ResultItemCode;
        public int _ResultItemLv;
        public bool _Secret;

        public Decryption()
        {
        }

        /// <summary>
        /// Builds a new obscured object from the four plain values by implicit conversion.
        /// </summary>
        public MakeItemData GetEncryption()
        {
            return new MakeItemData()
            {
                _MaxBP = _MaxBP
                        , _Cost = _Cost
                        , _ResultItemCode = _ResultItemCode
                        , _Secret = _Secret
            };
        }
    }
}
