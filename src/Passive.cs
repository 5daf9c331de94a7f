/*
 * Holds one bundle of stat bonuses as obscured ints and floats, with operators that add, subtract
 * and scale bundles field by field. Each operator returns a new Passive and leaves its operands
 * unchanged. GetDectryption copies the values into a plain Decryption, and its GetEncryption turns
 * them back. The constructor, the operators and both conversions each list all eighteen fields by
 * hand, so a new stat must be added to every one of them or it is silently dropped.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Passive  {

    public ObscuredInt _ATK;        //강화된 공격력.
    public ObscuredInt _DEF;        //강화된 방어력.
    public ObscuredInt _MaxHP;      //강화된 체력.
    public ObscuredInt _IncMaxHP;   //증폭 체력.
    public ObscuredFloat _ATKSpeed;
    public ObscuredFloat _CRI;
    public ObscuredInt _IncATK;        //증폭 공격력.
    public ObscuredInt _IncDEF;        //증폭 방어력.

    public ObscuredFloat _MoveSpeed;  //이동속도.
    public ObscuredFloat _IncMoveSpeed;  //이동속도.
    
    public ObscuredFloat _IncCRIDamage;    //치명타 데미지. 기본 200%.
    public ObscuredFloat _IncCoin;        //증폭 코인. 100%.

    public ObscuredInt _BossAddDamage;  //보스 추가데미지 1=1%. 기본 0%.

    public ObscuredFloat _DecBulletDamage;  //탄수 감소 피해 증가. 1=1%. 기본 0%.

    public ObscuredFloat _DoubleDamage;  //더블 데미지 0-1=테스트의 의미. 기본 0%.

    public ObscuredFloat _Penetration;   //관통 데미지. 기본 0%.

    public ObscuredFloat _Miss;   //미스. 기본 0%.


    public ObscuredInt _IncSkillLv; //스킬 추가 레벨.

    /// <summary>
    /// Assigns each argument to the field of the same name. Callers must follow the parameter
    /// order, which differs from the field order used elsewhere: the fourth int is IncMaxHP, and
    /// ATKSpeed is the first float.
    /// </summary>
    public Passive(int ATK, int DEF, int MaxHP, int IncMaxHP, float ATKSpeed, float CRI,
        int IncATK, int IncDEF, float MoveSpeed, float IncMoveSpeed
        , float IncCRIDamage, float IncCoin
        , int BossAddDamage, float DecBulletDamage, float DoubleDamage, float Penetration, float Miss, int IncSkillLv)
    {
        _ATK = ATK;
        _DEF = DEF;
        _MaxHP = MaxHP;
        _IncMaxHP = IncMaxHP;
        _ATKSpeed = ATKSpeed;
        _CRI = CRI;
        _IncATK = IncATK;
        _IncDEF = IncDEF;
        _MoveSpeed = MoveSpeed;
        _IncMoveSpeed = IncMoveSpeed;
        _IncCRIDamage = IncCRIDamage;
        _IncCoin = IncCoin;
        _BossAddDamage = BossAddDamage;
        _DecBulletDamage = DecBulletDamage;
        _DoubleDamage = DoubleDamage;
        _Penetration = Penetration;
        _Miss = Miss;
        _IncSkillLv = IncSkillLv;
    }

    public Passive()
    {
    }

    /// <summary>
    /// Subtracts p2 from p1 one field at a time, giving the difference between two bundles; for
    /// example, an _ATK of 50 minus 30 gives 20. Results are not clamped, so any field can come out
    /// negative. Both operands are read field by field and so must be non-null.
    /// </summary>
    public static Passive operator -(Passive p1, Passive p2)
    {
        return new Passive()
        {
            _MaxHP = p1._MaxHP - p2._MaxHP,
            _IncMaxHP = p1._IncMaxHP - p2._IncMaxHP,
            _ATK = p1._ATK - p2._ATK,
            _IncATK = p1._IncATK - p2._IncATK,
            _DEF = p1._DEF - p2._DEF,
            _IncDEF = p1._IncDEF - p2._IncDEF,
            _CRI = p1._CRI - p2._CRI,
            _ATKSpeed = p1._ATKSpeed - p2._ATKSpeed,
            _IncCoin = p1._IncCoin - p2._IncCoin,
            _BossAddDamage = p1._BossAddDamage - p2._BossAddDamage,
            _DecBulletDamage = p1._DecBulletDamage - p2._DecBulletDamage,
            _DoubleDamage = p1._DoubleDamage - p2._DoubleDamage,
            _Penetration = p1._Penetration - p2._Penetration,
            _Miss = p1._Miss - p2._Miss,
            _IncCRIDamage = p1._IncCRIDamage - p2._IncCRIDamage,
            _MoveSpeed = p1._MoveSpeed - p2._MoveSpeed,
            _IncMoveSpeed = p1._IncMoveSpeed - p2._IncMoveSpeed,
            _IncSkillLv = p1._IncSkillLv - p2._IncSkillLv
        };
    }

    /// <summary>
    /// Adds the two bundles one field at a time to stack bonuses from several sources; for example,
    /// a _CRI of 0.1 plus 0.05 gives 0.15. Neither operand is changed.
    /// </summary>
    public static Passive operator +(Passive p1, Passive p2)
    {
        return new Passive()
        {
            _MaxHP = p1._MaxHP + p2._MaxHP,
            _IncMaxHP = p1._IncMaxHP + p2._IncMaxHP,
            _ATK = p1._ATK + p2._ATK,
            _IncATK = p1._IncATK + p2._IncATK,
            _DEF = p1._DEF + p2._DEF,
            _IncDEF = p1._IncDEF + p2._IncDEF,
            _CRI = p1._CRI + p2._CRI,
            _ATKSpeed = p1._ATKSpeed + p2._ATKSpeed,
            _IncCoin = p1._IncCoin + p2._IncCoin,
            _BossAddDamage = p1._BossAddDamage + p2._BossAddDamage,
            _DecBulletDamage = p1._DecBulletDamage + p2._DecBulletDamage,
            _DoubleDamage = p1._DoubleDamage + p2._DoubleDamage,
            _Penetration = p1._Penetration + p2._Penetration,
            _Miss = p1._Miss + p2._Miss,
            _IncCRIDamage = p1._IncCRIDamage + p2._IncCRIDamage,
            _MoveSpeed = p1._MoveSpeed + p2._MoveSpeed,
            _IncMoveSpeed = p1._IncMoveSpeed + p2._IncMoveSpeed,
            _IncSkillLv = p1._IncSkillLv + p2._IncSkillLv
        };
    }

    /// <summary>
    /// Scales every field by value. The ten float fields keep the raw product, for example a _CRI
    /// of 0.2 times 0.5 gives 0.1. The eight int fields pass their float product through
    /// SimpleScript.ConvertInt before storing it, so an _ATK of 15 times 0.5 hands 7.5 to that
    /// method.
    /// </summary>
    public static Passive operator *(Passive p1, float value)
    {
        return new Passive()
        {
            _MaxHP = SimpleScript.ConvertInt(p1._MaxHP * value),
            _IncMaxHP = SimpleScript.ConvertInt(p1._IncMaxHP * value),
            _ATK = SimpleScript.ConvertInt(p1._ATK * value),
            _IncATK = SimpleScript.ConvertInt(p1._IncATK * value),
            _DEF = SimpleScript.ConvertInt(p1._DEF * value),
            _IncDEF = SimpleScript.ConvertInt(p1._IncDEF * value),
            _CRI = p1._CRI * value,
            _ATKSpeed = p1._ATKSpeed * value,
            _IncCoin = p1._IncCoin * value,
            _BossAddDamage = SimpleScript.ConvertInt(p1._BossAddDamage * value),
            _DecBulletDamage = p1._DecBulletDamage * value,
            _DoubleDamage = p1._DoubleDamage * value,
            _Penetration = p1._Penetration * value,
            _Miss = p1._Miss * value,
            _IncCRIDamage = p1._IncCRIDamage * value,
            _MoveSpeed = p1._MoveSpeed * value,
            _IncMoveSpeed = p1._IncMoveSpeed * value,
            _IncSkillLv = SimpleScript.ConvertInt(p1._IncSkillLv * value)
        };
    }

    /// <summary>
    /// MemberwiseClone copies every field into a new Passive in one step, so a newly added field is
    /// copied here without any edit, unlike the hand-written field lists in the operators and
    /// conversions.
    /// </summary>
    public Passive Clone()
    {
        return (Passive)this.MemberwiseClone();
    }

    /// <summary>
    /// Reads each obscured field through its implicit conversion into a plain int or float.
    /// </summary>
    public Passive.Decryption GetDectryption()
    {
        return new Passive.Decryption()
        {
            _MaxHP = _MaxHP,
            _IncMaxHP = _IncMaxHP,
            _ATK = _ATK,
            _IncATK = _IncATK,
            _DEF = _DEF,
            _IncDEF = _IncDEF,
            _CRI = _CRI,
            _ATKSpeed = _ATKSpeed,
            _IncCoin = _IncCoin,
            _BossAddDamage = _BossAddDamage,
            _DecBulletDamage = _DecBulletDamage,
            _DoubleDamage = _DoubleDamage,
            _Penetration = _Penetration,
            _Miss = _Miss,
            _IncCRIDamage = _IncCRIDamage,
            _MoveSpeed = _MoveSpeed,
            _IncMoveSpeed = _IncMoveSpeed,
            _IncSkillLv = _IncSkillLv
        };
    }

    /// <summary>
    /// A plain mirror of Passive with the same eighteen fields, where each obscured int becomes an
    /// int and each obscured float becomes a float.
    /// </summary>
    public class Decryption
    {
        public int _MaxHP;
        public int _IncMaxHP;
        public int _ATK;
        public int _IncATK;
        public int _DEF;
        public int _IncDEF;
        public float _CRI;
        public float _ATKSpeed;
        public float _IncCoin;
        public int _BossAddDamage;
        public float _DecBulletDamage;
        public float _DoubleDamage;
        public float _Penetration;
        public float _Miss;
        public float _IncCRIDamage;
        public float _MoveSpeed;
        public float _IncMoveSpeed;
        public int _IncSkillLv;

        public Decryption()
        {
        }

        /// <summary>
        /// Wraps each plain value back into its obscured field, so calling GetDectryption and then
        /// GetEncryption on a Passive yields a new Passive with equal values.
        /// </summary>
        public Passive GetEncryption()
        {
            return new Passive()
            {
                _MaxHP = _MaxHP,
                _IncMaxHP = _IncMaxHP,
                _ATK = _ATK,
                _IncATK = _IncATK,
                _DEF = _DEF,
                _IncDEF = _IncDEF,
                _CRI = _CRI,
                _ATKSpeed = _ATKSpeed,
                _IncCoin = _IncCoin,
                _BossAddDamage = _BossAddDamage,
                _DecBulletDamage = _DecBulletDamage,
                _DoubleDamage = _DoubleDamage,
                _Penetration = _Penetration,
                _Miss = _Miss,
                _IncCRIDamage = _IncCRIDamage,
                _MoveSpeed = _MoveSpeed,
                _IncMoveSpeed = _IncMoveSpeed,
                _IncSkillLv = _IncSkillLv
            };
        }
    }
}
