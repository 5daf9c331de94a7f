/*
 * Stores the blacksmith's progress in ObscuredTypes fields and converts it to and from the
 * plain-typed Decryption class, which declares the same six fields. GetDectryption and
 * GetEncryption each build a new object. The crafted-equipment list is rebuilt element by element
 * with ConvertAll, so the result never shares a list instance with its source.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The blacksmith: level and experience, crafting stamina, paid resets of the recipe, and the
/// equipment already crafted at this level.
/// </summary>
[System.Serializable]
public class MyBlackSmith
{
    public ObscuredInt _Level;
    public ObscuredInt _MaxExp;
    public ObscuredInt _CurrentMaxExp;
    public ObscuredInt _Stamina;
    public ObscuredInt _ResetMakeItemDataCount;
    /// <summary>
    /// Starts as an empty list, so a new instance converts without a null list.
    /// </summary>
    public List<ObscuredString> _MakeDoneEquipmentList = new List<ObscuredString>();

    /// <summary>
    /// Casts each ObscuredString to string. ConvertAll is called on the field itself, so a null
    /// list here throws.
    /// </summary>
    public Decryption GetDectryption()
    {
        return new Decryption
        {
            _Level = _Level,
            _MaxExp = _MaxExp,
            _CurrentMaxExp = _CurrentMaxExp,
            _Stamina = _Stamina,
            _ResetMakeItemDataCount = _ResetMakeItemDataCount,
            _MakeDoneEquipmentList = _MakeDoneEquipmentList.ConvertAll(x => (string)x)
        };
    }

    public class Decryption
    {
        public int _Level;
        public int _MaxExp;
        public int _CurrentMaxExp;
        public int _Stamina;
        public int _ResetMakeItemDataCount;
        public List<string> _MakeDoneEquipmentList = new List<string>();

        public Decryption()
        {
        }

        /// <summary>
        /// Casts each string back to ObscuredString. A new MyBlackSmith results, and editing this
        /// list afterwards leaves it unchanged.
        /// </summary>
        public MyBlackSmith GetEncryption()
        {
            return new MyBlackSmith
            {
                _Level = _Level,
                _MaxExp = _MaxExp,
                _CurrentMaxExp = _CurrentMaxExp,
                _Stamina = _Stamina,
                _ResetMakeItemDataCount = _ResetMakeItemDataCount,
                _MakeDoneEquipmentList = _MakeDoneEquipmentList.ConvertAll(x => (ObscuredString)x)
            };
        }
    }
}
