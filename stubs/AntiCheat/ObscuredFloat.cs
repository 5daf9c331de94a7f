// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a float whose bits are kept XOR-encrypted in memory under a random key.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        private int currentCryptoKey;
        private int hiddenValue;
        private int check;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = ObscuredKey.NewKey();
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
            check = ObscuredKey.Check(hiddenValue, currentCryptoKey);
        }

        private float Value
        {
            get
            {
                ObscuredKey.Verify(hiddenValue, currentCryptoKey, check);
                return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
            }
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.Value;
        }

        public bool Equals(ObscuredFloat obj)
        {
            return Value.Equals(obj.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredFloat)
                return Equals((ObscuredFloat)obj);
            // A plain float can match here; in Anti-Cheat Toolkit only an ObscuredFloat can.
            return obj is float && Value.Equals((float)obj);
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
