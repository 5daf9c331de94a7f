// Stand-in for Anti-Cheat Toolkit's ObscuredInt: an int kept XOR-encrypted in memory under a random key.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
    {
        private int currentCryptoKey;
        private int hiddenValue;
        private int check;

        private ObscuredInt(int value)
        {
            currentCryptoKey = ObscuredKey.NewKey();
            hiddenValue = value ^ currentCryptoKey;
            check = ObscuredKey.Check(hiddenValue, currentCryptoKey);
        }

        private int Value
        {
            get
            {
                ObscuredKey.Verify(hiddenValue, currentCryptoKey, check);
                return hiddenValue ^ currentCryptoKey;
            }
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.Value;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.Value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            return new ObscuredInt(input.Value - 1);
        }

        public bool Equals(ObscuredInt obj)
        {
            return Value == obj.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredInt)
                return Equals((ObscuredInt)obj);
            // A plain int can match here; in Anti-Cheat Toolkit only an ObscuredInt can.
            return obj is int && Value == (int)obj;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public string ToString(string format)
        {
            return Value.ToString(format);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return Value.ToString(format, provider);
        }
    }
}
