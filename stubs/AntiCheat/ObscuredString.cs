// Stand-in for Anti-Cheat Toolkit's ObscuredString: an immutable string kept XOR-encrypted in memory under a random key; null converts to null.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        private readonly int currentCryptoKey;
        private readonly char[] hiddenValue;
        private readonly int check;

        private ObscuredString(string value)
        {
            currentCryptoKey = ObscuredKey.NewKey();
            hiddenValue = Crypt(value.ToCharArray(), currentCryptoKey);
            check = ObscuredKey.Check(Sum(hiddenValue), currentCryptoKey);
        }

        private static char[] Crypt(char[] chars, int key)
        {
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (char)(key >> (i % 16)));
            return chars;
        }

        private static long Sum(char[] chars)
        {
            long sum = chars.Length;
            for (int i = 0; i < chars.Length; i++)
                sum = sum * 31 + chars[i];
            return sum;
        }

        private string Value
        {
            get
            {
                ObscuredKey.Verify(Sum(hiddenValue), currentCryptoKey, check);
                return new string(Crypt((char[])hiddenValue.Clone(), currentCryptoKey));
            }
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return (object)value == null ? null : value.Value;
        }

        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            if ((object)a == null || (object)b == null)
                return (object)a == (object)b;
            return a.Value == b.Value;
        }

        public static bool operator !=(ObscuredString a, ObscuredString b)
        {
            return !(a == b);
        }

        public bool Equals(ObscuredString obj)
        {
            return (object)obj != null && Value == obj.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj is string)
                return Value == (string)obj;
            return Equals(obj as ObscuredString);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
