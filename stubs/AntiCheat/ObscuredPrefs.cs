// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: PlayerPrefs strings stored XOR-encrypted and Base64-encoded.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const string cryptoKey = "e806f6";

        public static void SetString(string key, string value)
        {
            // The key name goes into PlayerPrefs unencrypted here, while the toolkit's
            // ObscuredPrefs also encrypts key names.
            PlayerPrefs.SetString(key, Convert.ToBase64String(Crypt(Encoding.UTF8.GetBytes(value ?? string.Empty))));
        }

        public static string GetString(string key)
        {
            string stored = PlayerPrefs.GetString(key, string.Empty);
            if (stored == string.Empty)
                return string.Empty;
            return Encoding.UTF8.GetString(Crypt(Convert.FromBase64String(stored)));
        }

        private static byte[] Crypt(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] ^= (byte)cryptoKey[i % cryptoKey.Length];
            return bytes;
        }
    }
}
