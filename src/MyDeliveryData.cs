/*
 * Holds the delivery board in ObscuredTypes fields and converts it to and from the plain-typed
 * Decryption class. Unlike the scalar fields, the delivery list holds DeliveryData objects, so
 * conversion goes one level deeper. Each entry is turned by its own GetDectryption or
 * GetEncryption inside ConvertAll, which yields a new list.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The daily delivery board: its deliveries, the bonus for finishing them all, when the board
/// started and how often it was reset.
/// </summary>
[System.Serializable]
public class MyDeliveryData
{
    /// <summary>
    /// Starts empty, so a new board converts without a null list; a null list would make ConvertAll
    /// throw.
    /// </summary>
    public List<DeliveryData> _DeliveryList = new List<DeliveryData>();
    public ObscuredInt _RewardCash;
    public ObscuredString _StartTime = string.Empty;
    public ObscuredBool _isDoneReward;
    public ObscuredInt _ResetCount;

    public Decryption GetDectryption()
    {
        return new Decryption
        {
            _DeliveryList = _DeliveryList.ConvertAll(x => x.GetDectryption()),
            _RewardCash = _RewardCash,
            _StartTime = _StartTime,
            _isDoneReward = _isDoneReward,
            _ResetCount = _ResetCount
        };
    }

    public class Decryption
    {
        /// <summary>
        /// Entries are DeliveryData.Decryption, the plain counterpart of the outer list's entries.
        /// </summary>
        public List<DeliveryData.Decryption> _DeliveryList = new List<DeliveryData.Decryption>();
        public int _RewardCash;
        public string _StartTime = string.Empty;
        public bool _isDoneReward;
        public int _ResetCount;

        public Decryption()
        {
        }

        /// <summary>
        /// Builds a new MyDeliveryData from freshly converted entries, so later edits to this
        /// Decryption's list do not reach the result.
        /// </summary>
        public MyDeliveryData GetEncryption()
        {
            return new MyDeliveryData
            {
                _DeliveryList = _DeliveryList.ConvertAll(x => x.GetEncryption()),
                _RewardCash = _RewardCash,
                _StartTime = _StartTime,
                _isDoneReward = _isDoneReward,
                _ResetCount = _ResetCount
            };
        }
    }
}
