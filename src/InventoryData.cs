/*
 * Pairs a count and a unique id with an ItemData for one inventory entry. Clone makes a new
 * InventoryData. GetDectryption turns the obscured ints into plain ints and converts the nested
 * item as well, and Decryption.GetEncryption reverses that.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class InventoryData
{
    public ObscuredInt _Count;
    public ObscuredInt _UniqueId;
    public ItemData _ItemData = new ItemData();

    public InventoryData()
    {
    }

    public InventoryData Clone()
    {
        InventoryData pData = new InventoryData();
        pData._Count = _Count;
        // This assigns the same ItemData reference instead of calling ItemData.Clone, so the copy
        // and the original share one item and edits to it show in both.
        pData._ItemData = _ItemData;
        pData._UniqueId = _UniqueId;
        return pData;
    }

    public InventoryData.Decryption GetDectryption()
    {
        return new InventoryData.Decryption()
        {
            _Count = _Count
            , _ItemData = _ItemData.GetDectryption()
            , _UniqueId = _UniqueId
        };
    }

    public class Decryption
    {
        public ItemData.Decryption _ItemData;
        public int _Count;
        public int _UniqueId;

        public Decryption()
        {
        }

        /// <summary>
        /// _ItemData must be set before calling this, because it is dereferenced; a new Decryption
        /// leaves it null.
        /// </summary>
        public InventoryData GetEncryption()
        {
            return new InventoryData()
            {
                _Count = _Count
                , _ItemData = _ItemData.GetEncryption()
                , _UniqueId = _UniqueId
            };
        }
    }
}
