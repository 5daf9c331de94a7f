/*
 * Runs coroutines for code that has no MonoBehaviour of its own. It creates one hidden host object
 * on first use and starts each coroutine on that object's component.
 */
using UnityEngine;
using System.Collections;

namespace I2
{
    public class CoroutineManager : MonoBehaviour
    {
        static CoroutineManager mInstance = null;

        public static Coroutine Start( IEnumerator coroutine )
        {
            if (mInstance==null)
            {
                GameObject instance = new GameObject("_Coroutiner");
                instance.hideFlags |= HideFlags.HideAndDontSave;
                mInstance = instance.AddComponent<CoroutineManager>();
                // The host is kept across scene loads only while the application is playing.
                if (Application.isPlaying)
                    DontDestroyOnLoad(instance);
            }

            return mInstance.StartCoroutine(coroutine);
        }
    }
}
