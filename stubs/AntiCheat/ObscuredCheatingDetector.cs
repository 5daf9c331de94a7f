// Stand-in for Anti-Cheat Toolkit's ObscuredCheatingDetector: calls back once when an obscured value is found changed in memory.
using UnityEngine;
using UnityEngine.Events;

namespace CodeStage.AntiCheat.Detectors
{
    public class ObscuredCheatingDetector : MonoBehaviour
    {
        private static UnityAction detectionAction;

        public static void StartDetection(UnityAction callback)
        {
            detectionAction = callback;
        }

        internal static void OnCheatingDetected()
        {
            UnityAction action = detectionAction;
            detectionAction = null;
            if (action != null)
                action();
        }
    }
}
