namespace Google2u
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Item_DbRow : IGoogle2uRow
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
        private static readonly string[] _Columns = { "_Name_SpriteName", "_Type", "_Level", "_UniquePoint", "_StatRange", "_ATK", "_DEF", "_MaxHP", "_IncMaxHP", "_ATKSpeed", "_CRI", "_IncATK", "_IncDEF", "_MoveSpeed", "_IncMoveSpeed", "_IncCRIDamage", "_IncCoin", "_BossAddDamage", "_DecBulletDamage", "_DoubleDamage", "_Penetration", "_Miss", "_IncSkillLv", "_Etc_Value", "_DestroyGetItem", "_MergePrice", "_MergeResult", "_NeedMergeCount", "_BuyPrice", "_SellPrice" };

        public Item_DbRow(string __ID, string __Name_SpriteName, string __Type, string __Level, string __UniquePoint, string __StatRange, string __ATK, string __DEF, string __MaxHP, string __IncMaxHP, string __ATKSpeed, string __CRI, string __IncATK, string __IncDEF, string __MoveSpeed, string __IncMoveSpeed, string __IncCRIDamage, string __IncCoin, string __BossAddDamage, string __DecBulletDamage, string __DoubleDamage, string __Penetration, string __Miss, string __IncSkillLv, string __Etc_Value, string __DestroyGetItem, string __MergePrice, string __MergeResult, string __NeedMergeCount, string __BuyPrice, string __SellPrice)
        {
            _Name_SpriteName = __Name_SpriteName.Trim();
            _Type = __Type.Trim();
            _Level = Google2uData.ToInt(__Level, "_Level");
            _UniquePoint = Google2uData.ToInt(__UniquePoint, "_UniquePoint");
            _StatRange = __StatRange.Trim();
            _ATK = Google2uData.ToInt(__ATK, "_ATK");
            _DEF = Google2uData.ToInt(__DEF, "_DEF");
            _MaxHP = Google2uData.ToInt(__MaxHP, "_MaxHP");
            _IncMaxHP = Google2uData.ToInt(__IncMaxHP, "_IncMaxHP");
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
            _MergeResult = __MergeResult.Trim();
            _NeedMergeCount = Google2uData.ToInt(__NeedMergeCount, "_NeedMergeCount");
            _BuyPrice = Google2uData.ToInt(__BuyPrice, "_BuyPrice");
            _SellPrice = Google2uData.ToInt(__SellPrice, "_SellPrice");
        }

        public int Length
        {
            get { return _Columns.Length; }
        }

        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }

        public string GetStringDataByIndex(int index)
        {
            return index >= 0 && index < _Columns.Length ? GetStringData(_Columns[index]) : string.Empty;
        }

        public string GetStringData(string colID)
        {
            switch (colID)
            {
                case "_Name_SpriteName": return _Name_SpriteName.ToString();
                case "_Type": return _Type.ToString();
                case "_Level": return _Level.ToString();
                case "_UniquePoint": return _UniquePoint.ToString();
                case "_StatRange": return _StatRange.ToString();
                case "_ATK": return _ATK.ToString();
                case "_DEF": return _DEF.ToString();
                case "_MaxHP": return _MaxHP.ToString();
                case "_IncMaxHP": return _IncMaxHP.ToString();
                case "_ATKSpeed": return _ATKSpeed.ToString();
                case "_CRI": return _CRI.ToString();
                case "_IncATK": return _IncATK.ToString();
                case "_IncDEF": return _IncDEF.ToString();
                case "_MoveSpeed": return _MoveSpeed.ToString();
                case "_IncMoveSpeed": return _IncMoveSpeed.ToString();
                case "_IncCRIDamage": return _IncCRIDamage.ToString();
                case "_IncCoin": return _IncCoin.ToString();
                case "_BossAddDamage": return _BossAddDamage.ToString();
                case "_DecBulletDamage": return _DecBulletDamage.ToString();
                case "_DoubleDamage": return _DoubleDamage.ToString();
                case "_Penetration": return _Penetration.ToString();
                case "_Miss": return _Miss.ToString();
                case "_IncSkillLv": return _IncSkillLv.ToString();
                case "_Etc_Value": return _Etc_Value.ToString();
                case "_DestroyGetItem": return _DestroyGetItem.ToString();
                case "_MergePrice": return _MergePrice.ToString();
                case "_MergeResult": return _MergeResult.ToString();
                case "_NeedMergeCount": return _NeedMergeCount.ToString();
                case "_BuyPrice": return _BuyPrice.ToString();
                case "_SellPrice": return _SellPrice.ToString();
            }
            return string.Empty;
        }

        public override string ToString()
        {
            string _s = string.Empty;
            for (int i = 0; i < _Columns.Length; i++)
            {
                _s += "{" + _Columns[i] + " : " + GetStringData(_Columns[i]) + "} ";
            }
            return _s;
        }
    }
}
