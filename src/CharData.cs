/*
 * Holds one owned character in ObscuredTypes fields and converts it to and from Decryption, a
 * plain copy made of strings, ints and the Decryption forms of EquipItemData and Passive.
 * GetDecryption and Decryption.GetEncryption copy field by field, so a field added to one class
 * must be added to both mappings, or it is lost on a round trip. Clone returns a copy with new
 * lists, equipment items rebuilt through their plain form, and cloned passive data.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One owned character: level, experience, current HP, skins, equipment and its stat set.
/// Decryption is the plain copy that is saved.
/// </summary>
[System.Serializable]
public class CharData
{
    public ObscuredString _Name = string.Empty;
    public ObscuredString _CharBaseCode = string.Empty;
    public ObscuredInt _Level = 1;
    public ObscuredInt _Exp;
    public ObscuredInt _HP;
    public ObscuredInt _SkillSlot;
    public ObscuredInt _CurrentSkinIndex;
    public List<ObscuredString> _Skin = new List<ObscuredString>();
    public List<EquipItemData> _Equip_Item = new List<EquipItemData>();
    public List<ObscuredString> _Equip_Potion = new List<ObscuredString>();
    public List<ObscuredString> _Equip_Skill = new List<ObscuredString>();
    public Passive _PassiveData = new Passive();

    /// <summary>
    /// The current skin code, e.g. "Char_01_0"; it names the character prefab.
    /// </summary>
    public string GetCharCode()
    {
        // The list indexer throws if _CurrentSkinIndex is outside _Skin, for example index 2 with
        // two skins.
        return (string)_Skin[(int)_CurrentSkinIndex];
    }

    public string GetCharDBCode()
    {
        // Base code "Char_01" at level 3 gives "Char_01_Lv3".
        return (string)_CharBaseCode + "_Lv" + (int)_Level;
    }

    public CharData Clone()
    {
        // MemberwiseClone leaves the clone sharing this object's lists and passive data, so each
        // is replaced below and changes to the clone's lists do not reach this character.
        CharData _Clone = (CharData)MemberwiseClone();
        _Clone._Skin = new List<ObscuredString>(_Skin);
        // Each item is turned into its plain form and back, so the clone gets new item objects
        // rather than shared ones.
        _Clone._Equip_Item = _Equip_Item.ConvertAll(x => x.GetDectryption().GetEncryption());
        _Clone._Equip_Potion = new List<ObscuredString>(_Equip_Potion);
        _Clone._Equip_Skill = new List<ObscuredString>(_Equip_Skill);
        _Clone._PassiveData = _PassiveData.Clone();
        return _Clone;
    }

    public Decryption GetDecryption()
    {
        return new Decryption
        {
            _Name = _Name,
            _CharBaseCode = _CharBaseCode,
            _Level = _Level,
            _Exp = _Exp,
            _HP = _HP,
            _SkillSlot = _SkillSlot,
            _CurrentSkinIndex = _CurrentSkinIndex,
            _Skin = _Skin.ConvertAll(x => (string)x),
            _Equip_Item = _Equip_Item.ConvertAll(x => x.GetDectryption()),
            _Equip_Potion = _Equip_Potion.ConvertAll(x => (string)x),
            _Equip_Skill = _Equip_Skill.ConvertAll(x => (string)x),
            _PassiveData = _PassiveData.GetDectryption()
        };
    }

    public class Decryption
    {
        public string _Name = string.Empty;
        public string _CharBaseCode = string.Empty;
        public int _Level = 1;
        public int _Exp;
        public int _HP;
        public int _SkillSlot;
        public int _CurrentSkinIndex;
        public List<string> _Skin = new List<string>();
        public List<EquipItemData.Decryption> _Equip_Item = new List<EquipItemData.Decryption>();
        public List<string> _Equip_Potion = new List<string>();
        public List<string> _Equip_Skill = new List<string>();
        public Passive.Decryption _PassiveData = new Passive.Decryption();

        public Decryption()
        {
        }

        /// <summary>
        /// Builds a new CharData: each string becomes an ObscuredString, and each nested Decryption
        /// goes through its own GetEncryption.
        /// </summary>
        public CharData GetEncryption()
        {
            return new CharData
            {
                _Name = _Name,
                _CharBaseCode = _CharBaseCode,
                _Level = _Level,
                _Exp = _Exp,
                _HP = _HP,
                _SkillSlot = _SkillSlot,
                _CurrentSkinIndex = _CurrentSkinIndex,
                _Skin = _Skin.ConvertAll(x => (ObscuredString)x),
                _Equip_Item = _Equip_Item.ConvertAll(x => x.GetEncryption()),
                _Equip_Potion = _Equip_Potion.ConvertAll(x => (ObscuredString)x),
                _Equip_Skill = _Equip_Skill.ConvertAll(x => (ObscuredString)x),
                _PassiveData = _PassiveData.GetEncryption()
            };
        }
    }
}
