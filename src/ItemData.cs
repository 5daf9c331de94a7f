/*
 * Describes an item instance: its code, type, level, enchant bonuses and a base Passive, plus a
 * list of AdditivePassive entries that each tie extra Passive values to an item code. Clone builds
 * a deep copy. GetDectryption turns every obscured field into a plain Decryption tree, and
 * Decryption.GetEncryption rebuilds the obscured form from that tree. Each call walks the nested
 * Passive and then the list in index order, so list order is kept through every conversion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// Links an item code to a Passive bonus; ItemData keeps a list of these alongside its own base
/// Passive.
/// </summary>
[System.Serializable]
public class AdditivePassive
{
    public ObscuredString _ItemCode = string.Empty;
    public Passive _Passive = new Passive();

    /// <summary>
    /// The Passive is cloned as well, so the new entry does not share its bonus object with the
    /// original.
    /// </summary>
    public AdditivePassive Clone()
    {
        return new AdditivePassive()
        {
            _ItemCode = _ItemCode,
            _Passive = _Passive.Clone()
        };
    }

    public AdditivePassive.Decryption GetDectryption()
    {
        return new AdditivePassive.Decryption()
        {
            _ItemCode = _ItemCode,
            _Passive = _Passive.GetDectryption()
        };
    }

    public class Decryption
    {
        public string _ItemCode = string.Empty;
        public Passive.Decryption _Passive = new Passive.Decryption();

        public AdditivePassive GetEncryption()
        {
            return new AdditivePassive()
            {
                _ItemCode = _ItemCode,
                _Passive = _Passive.GetEncryption()
            };
        }
    }
}

[System.Serializable]
public class ItemData
{

    public string _ItemCode;
    public MyItemType _ItemType;
    public ObscuredInt _Level;
    public ObscuredInt _UniquePoint;
    public Passive _PassiveData = new Passive();
    public ObscuredInt _EnchantATK;
    public ObscuredInt _EnchantDEF;
    public ObscuredInt _EnchantMaxHP;
    public ObscuredInt _BuffPoint;
    public ObscuredInt _EnchantCount;
    public List<AdditivePassive> _AdditivePassive = new List<AdditivePassive>();

    public ItemData()
    {
    }

    /// <summary>
    /// Scalar fields are copied by value and the Passive is cloned, and the list is rebuilt entry
    /// by entry, so nothing mutable is shared with the source.
    /// </summary>
    public ItemData Clone()
    {
        ItemData pData = new ItemData();
        pData._Level = _Level;
        pData._UniquePoint = _UniquePoint;
        pData._ItemCode = _ItemCode;
        pData._ItemType = _ItemType;
        pData._EnchantATK = _EnchantATK;
        pData._EnchantDEF = _EnchantDEF;
        pData._EnchantMaxHP = _EnchantMaxHP;
        pData._PassiveData = _PassiveData.Clone();
        pData._BuffPoint = _BuffPoint;
        pData._EnchantCount = _EnchantCount;

        // The loop appends to the new object's own list, which the field initializer creates
        // empty, so a source with zero entries yields an empty list rather than null.
        for(int i = 0; i < _AdditivePassive.Count; i++)
        {
            pData._AdditivePassive.Add(_AdditivePassive[i].Clone());
        }
        return pData;
    }

    /// <summary>
    /// Each obscured value passes through its implicit conversion into a plain int, and the nested
    /// Passive and every list entry are converted the same way.
    /// </summary>
    public ItemData.Decryption GetDectryption()
    {
        ItemData.Decryption pData = new ItemData.Decryption();
        pData._Level = _Level;
        pData._UniquePoint = _UniquePoint;
        pData._ItemCode = _ItemCode;
        pData._ItemType = _ItemType;
        pData._EnchantATK = _EnchantATK;
        pData._EnchantDEF = _EnchantDEF;
        pData._EnchantMaxHP = _EnchantMaxHP;
        pData._PassiveData = _PassiveData.GetDectryption();
        pData._BuffPoint = _BuffPoint;
        pData._EnchantCount = _EnchantCount;
        for (int i = 0; i < _AdditivePassive.Count; i++)
        {
            pData._AdditivePassive.Add(_AdditivePassive[i].GetDectryption());
        }
        return pData;
    }

    public class Decryption
    {
        public string _ItemCode;
        public MyItemType _ItemType;
        public int _Level;
        public int _UniquePoint;
        /// <summary>
        /// Unlike the list, this has no initializer and is dereferenced in GetEncryption, so it
        /// must be assigned before that call.
        /// </summary>
        public Passive.Decryption _PassiveData;
        public int _EnchantATK;
        public int _EnchantDEF;
        public int _EnchantMaxHP;
        public int _HP;
        public int _BuffPoint;
        public int _EnchantCount;
        public List<AdditivePassive.Decryption> _AdditivePassive = new List<AdditivePassive.Decryption>();

        /// <summary>
        /// Mirrors GetDectryption in reverse, wrapping each plain value back into its obscured
        /// field and rebuilding the list in the same order.
        /// </summary>
        public ItemData GetEncryption()
        {
            ItemData item = new ItemData();
            item._Level = _Level;
            item._UniquePoint = _UniquePoint;
            item._ItemCode = _ItemCode;
            item._ItemType = _ItemType;
            item._EnchantATK = _EnchantATK;
            item._EnchantDEF = _EnchantDEF;
            item._EnchantMaxHP = _EnchantMaxHP;
            item._PassiveData = _PassiveData.GetEncryption();
            item._BuffPoint = _BuffPoint;
            item._EnchantCount = _EnchantCount;
            for (int i = 0; i < _AdditivePassive.Count; i++)
            {
                item._AdditivePassive.Add(_AdditivePassive[i].GetEncryption());
            }
            return item;
        }
    }
}
