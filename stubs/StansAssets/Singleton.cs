// Stand-in for Stan's Assets SA.Common.Pattern.Singleton<T>: the scene's component, else a new kept GameObject carrying it.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _Instance;

        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = FindObjectOfType(typeof(T)) as T;
                    if (_Instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        _Instance = go.AddComponent<T>();
                    }
                }
                return _Instance;
            }
        }
    }
}
