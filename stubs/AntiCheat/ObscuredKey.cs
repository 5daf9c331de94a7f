// Stand-in for Anti-Cheat Toolkit's crypto helpers: random keys and the check that spots a value changed behind its back.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class ObscuredKey
    {
        public static int NewKey()
        {
            return Random.Shared.Next(1, int.MaxValue);
        }

        // default(struct) has key 0, hidden 0 and check 0, which reads as a valid zero value.
        public static int Check(long hidden, int key)
        {
            return unchecked((int)(hidden * 0x5bd1e995L) ^ (int)(hidden >> 32) ^ ((key << 13) | (int)((uint)key >> 19)));
        }

        public static void Verify(long hidden, int key, int check)
        {
            if (check != Check(hidden, key))
                ObscuredCheatingDetector.OnCheatingDetected();
        }
    }
}
