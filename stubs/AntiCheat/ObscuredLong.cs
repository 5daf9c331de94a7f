// Stand-in for Anti-Cheat Toolkit's ObscuredLong: a long kept XOR-encrypted in memory under a random key.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredLong : IEquatable<ObscuredLong>, IFormattable
    {
        private int currentCryptoKey;
        private long hiddenValue;
        private int check;

        private ObscuredLong(long value)
        {
            currentCryptoKey = ObscuredKey.NewKey();
            hiddenValue = value ^ Wide(currentCryptoKey);
            check = ObscuredKey.Check(hiddenValue, currentCryptoKey);
        }

        private static long Wide(int key)
        {
            return ((long)key << 32) | (uint)key;
        }

        private long Value
        {
            get
            {
                ObscuredKey.Verify(hiddenValue, currentCryptoKey, check);
                return hiddenValue ^ Wide(currentCryptoKey);
            }
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.Value;
        }

        public bool Equals(ObscuredLong obj)
        {
            return Value == obj.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredLong)
                return Equals((ObscuredLong)obj);
            // A plain long can match here; in Anti-Cheat Toolkit only an ObscuredLong can.
            return obj is long && Value == (long)obj;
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
