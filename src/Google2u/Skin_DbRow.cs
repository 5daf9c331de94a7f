/*
 * Holds one parsed row of a skin stat table. The constructor trims the name and converts each of
 * the sixteen numeric cells to an int or a float, and the IGoogle2uRow members read the seventeen
 * stored columns back as strings, by position or by column name. Parsing uses the invariant
 * culture, so a decimal point is expected whatever the device's culture is. A cell that fails to
 * parse is logged to Unity's console and its field stays at zero, so construction completes unless
 * the name is null. The ID argument is accepted but never stored.
 */
namespace Google2u {
    using System;
    using System.Globalization;

    [Serializable]
    public class Skin_DbRow : IGoogle2uRow {
        /// <summary>
        /// Public fields are set once by the constructor. The getters and ToString read them
        /// directly, so any later change to a field is what they report.
        /// </summary>
        public string _Name;
        public float _IncMoveSpeed;
        public int _IncMaxHP;
        public int _IncATK;
        public float _ATKSpeed;
        public int _IncDEF;
        public float _CRI;
        public float _IncCoin;
        public int _BossAddDamage;
        public float _DecBulletDamage;
        public float _DoubleDamage;
        public float _Penetration;
        public float _Miss;
        public float _IncCRIDamage;
        public int _IncSkillLv;
        public int _CoinPrice;
        public int _CashPrice;
        /// <summary>
        /// Only the name is dereferenced directly, so a null name throws. A null numeric cell makes
        /// TryParse return false, and that failure is logged like any other.
        /// </summary>
        public Skin_DbRow(string __ID, string __Name, string __IncMoveSpeed, string __IncMaxHP, string __IncATK, string __ATKSpeed, string __IncDEF, string __CRI, string __IncCoin, string __BossAddDamage, string __DecBulletDamage, string __DoubleDamage, string __Penetration, string __Miss, string __IncCRIDamage, string __IncSkillLv, string __CoinPrice, string __CashPrice) {
            _Name = __Name.Trim();
            float __IncMoveSpeedValue;
            // NumberStyles.Any accepts surrounding whitespace, a leading sign, thousands
            // separators, an exponent, parentheses and the invariant currency symbol. So "1,250.5"
            // parses to 1250.5 and "(3)" to -3. Empty or unparseable text is logged, and the field
            // keeps its default of 0.
            if(float.TryParse(__IncMoveSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncMoveSpeedValue)) {
                _IncMoveSpeed = __IncMoveSpeedValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncMoveSpeed string: " + __IncMoveSpeed + " to float");
            }
            int __IncMaxHPValue;
            // For int fields, NumberStyles.Any also allows a decimal point, but TryParse succeeds
            // only when every fractional digit is zero. So "40.0" yields 40, while "40.5" fails,
            // is logged and leaves 0. An exponent works too: "1e3" yields 1000.
            if(int.TryParse(__IncMaxHP, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncMaxHPValue)) {
                _IncMaxHP = __IncMaxHPValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncMaxHP string: " + __IncMaxHP + " to int");
            }
            int __IncATKValue;
            if(int.TryParse(__IncATK, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncATKValue)) {
                _IncATK = __IncATKValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncATK string: " + __IncATK + " to int");
            }
            // Each cell runs through the same parse-or-log step on its own, so one bad cell does
            // not stop the cells after it from being read.
            float __ATKSpeedValue;
            if(float.TryParse(__ATKSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out __ATKSpeedValue)) {
                _ATKSpeed = __ATKSpeedValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _ATKSpeed string: " + __ATKSpeed + " to float");
            }
            int __IncDEFValue;
            if(int.TryParse(__IncDEF, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncDEFValue)) {
                _IncDEF = __IncDEFValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncDEF string: " + __IncDEF + " to int");
            }
            float __CRIValue;
            if(float.TryParse(__CRI, NumberStyles.Any, CultureInfo.InvariantCulture, out __CRIValue)) {
                _CRI = __CRIValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _CRI string: " + __CRI + " to float");
            }
            float __IncCoinValue;
            if(float.TryParse(__IncCoin, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncCoinValue)) {
                _IncCoin = __IncCoinValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncCoin string: " + __IncCoin + " to float");
            }
            int __BossAddDamageValue;
            if(int.TryParse(__BossAddDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out __BossAddDamageValue)) {
                _BossAddDamage = __BossAddDamageValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _BossAddDamage string: " + __BossAddDamage + " to int");
            }
            // Like every float field here, this one takes the parsed value as-is; the constructor
            // checks no range.
            float __DecBulletDamageValue;
            if(float.TryParse(__DecBulletDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out __DecBulletDamageValue)) {
                _DecBulletDamage = __DecBulletDamageValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _DecBulletDamage string: " + __DecBulletDamage + " to float");
            }
            float __DoubleDamageValue;
            if(float.TryParse(__DoubleDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out __DoubleDamageValue)) {
                _DoubleDamage = __DoubleDamageValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _DoubleDamage string: " + __DoubleDamage + " to float");
            }
            float __PenetrationValue;
            if(float.TryParse(__Penetration, NumberStyles.Any, CultureInfo.InvariantCulture, out __PenetrationValue)) {
                _Penetration = __PenetrationValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _Penetration string: " + __Penetration + " to float");
            }
            float __MissValue;
            if(float.TryParse(__Miss, NumberStyles.Any, CultureInfo.InvariantCulture, out __MissValue)) {
                _Miss = __MissValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _Miss string: " + __Miss + " to float");
            }
            float __IncCRIDamageValue;
            if(float.TryParse(__IncCRIDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncCRIDamageValue)) {
                _IncCRIDamage = __IncCRIDamageValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncCRIDamage string: " + __IncCRIDamage + " to float");
            }
            int __IncSkillLvValue;
            if(int.TryParse(__IncSkillLv, NumberStyles.Any, CultureInfo.InvariantCulture, out __IncSkillLvValue)) {
                _IncSkillLv = __IncSkillLvValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _IncSkillLv string: " + __IncSkillLv + " to int");
            }
            int __CoinPriceValue;
            // A price outside the Int32 range, such as "3000000000", fails TryParse and is logged,
            // leaving the price at 0.
            if(int.TryParse(__CoinPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out __CoinPriceValue)) {
                _CoinPrice = __CoinPriceValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _CoinPrice string: " + __CoinPrice + " to int");
            }
            int __CashPriceValue;
            // This is the last conversion. After it, every numeric field holds either its parsed
            // value or 0.
            if(int.TryParse(__CashPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out __CashPriceValue)) {
                _CashPrice = __CashPriceValue;
            }
            else {
                UnityEngine.Debug.LogError("Failed To Convert _CashPrice string: " + __CashPrice + " to int");
            }
        }
        #region IGoogle2uRow implementation
        /// <summary>
        /// Seventeen columns, the name plus the sixteen numbers, so the indexer accepts indices 0
        /// to 16.
        /// </summary>
        public int Length {
            get {
                return 17;
            }
        }
        public string this[int i] {
            get {
                return GetStringDataByIndex(i);
            }
        }
        public string GetStringDataByIndex(int index) {
            string ret = string.Empty;
            // Indices follow the constructor's parameter order after the ID, and any index outside
            // 0 to 16 returns the empty string. Numbers are formatted with the current culture,
            // not the invariant culture used for parsing. So a float parsed from "0.5" may read
            // back as "0,5" on a device set to a culture that writes decimals with a comma.
            switch (index) {
            case 0:
                ret = _Name.ToString();
                break;
            case 1:
                ret = _IncMoveSpeed.ToString();
                break;
            case 2:
                ret = _IncMaxHP.ToString();
                break;
            case 3:
                ret = _IncATK.ToString();
                break;
            case 4:
                ret = _ATKSpeed.ToString();
                break;
            case 5:
                ret = _IncDEF.ToString();
                break;
            case 6:
                ret = _CRI.ToString();
                break;
            case 7:
                ret = _IncCoin.ToString();
                break;
            case 8:
                ret = _BossAddDamage.ToString();
                break;
            case 9:
                ret = _DecBulletDamage.ToString();
                break;
            case 10:
                ret = _DoubleDamage.ToString();
                break;
            case 11:
                ret = _Penetration.ToString();
                break;
            case 12:
                ret = _Miss.ToString();
                break;
            case 13:
                ret = _IncCRIDamage.ToString();
                break;
            case 14:
                ret = _IncSkillLv.ToString();
                break;
            case 15:
                ret = _CoinPrice.ToString();
                break;
            case 16:
                ret = _CashPrice.ToString();
                break;
            }
            return ret;
        }
        public string GetStringData(string colID) {
            string ret = string.Empty;
            // Names keep their leading underscore and are matched case-sensitively, so "_name" or
            // "Name" returns the empty string. A new column needs a matching entry here, in
            // GetStringDataByIndex, in ToString and in Length.
            switch (colID) {
            case "_Name":
                ret = _Name.ToString();
                break;
            case "_IncMoveSpeed":
                ret = _IncMoveSpeed.ToString();
                break;
            case "_IncMaxHP":
                ret = _IncMaxHP.ToString();
                break;
            case "_IncATK":
                ret = _IncATK.ToString();
                break;
            case "_ATKSpeed":
                ret = _ATKSpeed.ToString();
                break;
            case "_IncDEF":
                ret = _IncDEF.ToString();
                break;
            case "_CRI":
                ret = _CRI.ToString();
                break;
            case "_IncCoin":
                ret = _IncCoin.ToString();
                break;
            case "_BossAddDamage":
                ret = _BossAddDamage.ToString();
                break;
            case "_DecBulletDamage":
                ret = _DecBulletDamage.ToString();
                break;
            case "_DoubleDamage":
                ret = _DoubleDamage.ToString();
                break;
            case "_Penetration":
                ret = _Penetration.ToString();
                break;
            case "_Miss":
                ret = _Miss.ToString();
                break;
            case "_IncCRIDamage":
                ret = _IncCRIDamage.ToString();
                break;
            case "_IncSkillLv":
                ret = _IncSkillLv.ToString();
                break;
            case "_CoinPrice":
                ret = _CoinPrice.ToString();
                break;
            case "_CashPrice":
                ret = _CashPrice.ToString();
                break;
            }
            return ret;
        }
        /// <summary>
        /// Builds one line of "{name : value} " pairs in column order, each followed by a space, so
        /// the result ends with a trailing space. An example start is "{_Name : Red} {_IncMoveSpeed
        /// : 1.5} ". Numbers are formatted with the current culture, as in the getters.
        /// </summary>
        public override string ToString() {
            string ret = string.Empty;
            ret += "{_Name : " + _Name.ToString() + "} ";
            ret += "{_IncMoveSpeed : " + _IncMoveSpeed.ToString() + "} ";
            ret += "{_IncMaxHP : " + _IncMaxHP.ToString() + "} ";
            ret += "{_IncATK : " + _IncATK.ToString() + "} ";
            ret += "{_ATKSpeed : " + _ATKSpeed.ToString() + "} ";
            ret += "{_IncDEF : " + _IncDEF.ToString() + "} ";
            ret += "{_CRI : " + _CRI.ToString() + "} ";
            ret += "{_IncCoin : " + _IncCoin.ToString() + "} ";
            ret += "{_BossAddDamage : " + _BossAddDamage.ToString() + "} ";
            ret += "{_DecBulletDamage : " + _DecBulletDamage.ToString() + "} ";
            ret += "{_DoubleDamage : " + _DoubleDamage.ToString() + "} ";
            ret += "{_Penetration : " + _Penetration.ToString() + "} ";
            ret += "{_Miss : " + _Miss.ToString() + "} ";
            ret += "{_IncCRIDamage : " + _IncCRIDamage.ToString() + "} ";
            ret += "{_IncSkillLv : " + _IncSkillLv.ToString() + "} ";
            ret += "{_CoinPrice : " + _CoinPrice.ToString() + "} ";
            ret += "{_CashPrice : " + _CashPrice.ToString() + "} ";
            return ret;
        }
        #endregion
    }
}
