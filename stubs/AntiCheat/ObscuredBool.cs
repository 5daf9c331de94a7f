// Stand-in for Anti-Cheat Toolkit's ObscuredBool: a bool kept XOR-encrypted in memory under a random key.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private int currentCryptoKey;
        private int hiddenValue;
        private int check;

        private ObscuredBool(bool value)
        {
            currentCryptoKey = ObscuredKey.NewKey();
            hiddenValue = (value ? 1 : 0) ^ currentCryptoKey;
            check = ObscuredKey.Check(hiddenValue, currentCryptoKey);
        }

        private bool Value
        {
            get
            {
                ObscuredKey.Verify(hiddenValue, currentCryptoKey, check);
                return (hiddenValue ^ currentCryptoKey) != 0;
            }
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.Value;
        }

        public bool Equals(ObscuredBool obj)
        {
            return Value == obj.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredBool)
                return Equals((ObscuredBool)obj);
            // A plain bool can match here; in Anti-Cheat Toolkit only an ObscuredBool can.
            return obj is bool && Value == (bool)obj;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
