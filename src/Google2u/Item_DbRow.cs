/*
 * One Item_Db row: thirty columns after the id, read in the order of the constructor's parameters.
 * Five text cells are only trimmed, and each of the other columns is parsed by Google2uData.ToInt
 * or ToFloat, which log an error and store 0 when a cell fails. Item_Db's GetRow passes c[0]
 * through c[30] by position, so a column added or moved in the table must change both this
 * signature and that call.
 */
namespace Google2u
{
    using System;

    [Serializable]
    public class Item_DbRow
    {
        public string _Name_SpriteName;
        public string _Type;
        public int _Level;
        public int _UniquePoint;
        public string _StatRange;
        public int _ATK;
        public int _DEF;
        public int _MaxHP;
        public int _IncMaxHP;
        public float _ATKSpeed;
        public float _CRI;
        public int _IncATK;
        public int _IncDEF;
        public float _MoveSpeed;
        public float _IncMoveSpeed;
        public float _IncCRIDamage;
        public float _IncCoin;
        public int _BossAddDamage;
        public float _DecBulletDamage;
        public float _DoubleDamage;
        public float _Penetration;
        public float _Miss;
        public int _IncSkillLv;
        public float _Etc_Value;
        public string _DestroyGetItem;
        public int _MergePrice;
        public string _MergeResult;
        public int _NeedMergeCount;
        public int _BuyPrice;
        public int _SellPrice;

        /// <summary>
        /// A row shorter than the header arrives padded with empty cells; the numeric columns turn
        /// those into 0 with an error logged, and the text columns into "".
        /// </summary>
        public Item_DbRow(string __ID, string __Name_SpriteName, string __Type, string __Level, string __UniquePoint, string __StatRange, string __ATK, string __DEF, string __MaxHP, string __IncMaxHP, string __ATKSpeed, string __CRI, string __IncATK, string __IncDEF, string __MoveSpeed, string __IncMoveSpeed, string __IncCRIDamage, string __IncCoin, string __BossAddDamage, string __DecBulletDamage, string __DoubleDamage, string __Penetration, string __Miss, string __IncSkillLv, string __Etc_Value, string __DestroyGetItem, string __MergePrice, string __MergeResult, string __NeedMergeCount, string __BuyPrice, string __SellPrice)
        {
            _Name_SpriteName = __Name_SpriteName.Trim();
            _Type = __Type.Trim();
            // Level, UniquePoint, prices and the plain stat columns are ints, so a cell such as
            // "1.5" fails to parse and stores 0.
            _Level = Google2uData.ToInt(__Level, "_Level");
            _UniquePoint = Google2uData.ToInt(__UniquePoint, "_UniquePoint");
            _StatRange = __StatRange.Trim();
            _ATK = Google2uData.ToInt(__ATK, "_ATK");
            _DEF = Google2uData.ToInt(__DEF, "_DEF");
            _MaxHP = Google2uData.ToInt(__MaxHP, "_MaxHP");
            _IncMaxHP = Google2uData.ToInt(__IncMaxHP, "_IncMaxHP");
            // The float columns, from _ATKSpeed onward, read '.' as the decimal point whatever the
            // machine's culture is.
            _ATKSpeed = Google2uData.ToFloat(__ATKSpeed, "_ATKSpeed");
            _CRI = Google2uData.ToFloat(__CRI, "_CRI");
            _IncATK = Google2uData.ToInt(__IncATK, "_IncATK");
            _IncDEF = Google2uData.ToInt(__IncDEF, "_IncDEF");
            _MoveSpeed = Google2uData.ToFloat(__MoveSpeed, "_MoveSpeed");
            _IncMoveSpeed = Google2uData.ToFloat(__IncMoveSpeed, "_IncMoveSpeed");
            _IncCRIDamage = Google2uData.ToFloat(__IncCRIDamage, "_IncCRIDamage");
            _IncCoin = Google2uData.ToFloat(__IncCoin, "_IncCoin");
            _BossAddDamage = Google2uData.ToInt(__BossAddDamage, "_BossAddDamage");
            _DecBulletDamage = Google2uData.ToFloat(__DecBulletDamage, "_DecBulletDamage");
            _DoubleDamage = Google2uData.ToFloat(__DoubleDamage, "_DoubleDamage");
            _Penetration = Google2uData.ToFloat(__Penetration, "_Penetration");
            _Miss = Google2uData.ToFloat(__Miss, "_Miss");
            _IncSkillLv = Google2uData.ToInt(__IncSkillLv, "_IncSkillLv");
            _Etc_Value = Google2uData.ToFloat(__Etc_Value, "_Etc_Value");
            _DestroyGetItem = __DestroyGetItem.Trim();
            _MergePrice = Google2uData.ToInt(__MergePrice, "_MergePrice");
            // The merge result stays trimmed text, while the merge price and count around it are
            // ints; an empty cell leaves it as "".
            _MergeResult = __MergeResult.Trim();
            _NeedMergeCount = Google2uData.ToInt(__NeedMergeCount, "_NeedMergeCount");
            _BuyPrice = Google2uData.ToInt(__BuyPrice, "_BuyPrice");
            _SellPrice = Google2uData.ToInt(__SellPrice, "_SellPrice");
        }
    }
}
