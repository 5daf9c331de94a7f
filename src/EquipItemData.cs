/*
 * Holds an equipped item's type and id, with the id kept as an ObscuredInt. GetDectryption copies
 * both into a plain Decryption with an int id, and Decryption.GetEncryption rebuilds an
 * EquipItemData from it, so the two convert back and forth.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class EquipItemData
{
    public MyItemType _ItemType;
    public ObscuredInt _UniqueId;

    public EquipItemData()
    {
    }

    public EquipItemData.Decryption GetDectryption()
    {
        return new EquipItemData.Decryption()
        {
            _ItemType = _ItemType
            , _UniqueId = _UniqueId
        };
    }

    public class Decryption
    {
        public MyItemType _ItemType;
        public int _UniqueId;

        public Decryption()
        {
        }

        public EquipItemData GetEncryption()
        {
            return new EquipItemData()
            {
                _ItemType = _ItemType
                , _UniqueId = _UniqueId
            };
        }
    }
}
