// Stand-in for UnityEngine.Resources: loads by path from the resource list (unlisted paths answer null, as a missing asset does).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Resources
    {
        public static Object Load(string path) { return Placeholders.Load(path); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Placeholders.Load(path);
            if (o == null || systemTypeInstance.IsInstanceOfType(o))
                return o;
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return go.Find(systemTypeInstance);
            return null;
        }
    }
}
