// Stand-in for the Unity player loop: scene objects, script life cycle, Destroy, Instantiate, look-ups, frames and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances game time by exactly this amount times the time scale, unlike
        /// Unity, where deltaTime follows the real time the frame took.
        /// </summary>
        internal const float FrameTime = 1f / 30f;
        internal const float FixedStep = 0.02f;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static string s_PendingScene;
        static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();

        internal static int s_Frame;
        internal static double s_Time;
        internal static float s_Delta;
        internal static float s_TimeScale = 1f;
        internal static bool s_InFixed;
        static double s_FixedTime;
        internal static bool s_EndOfFrame;

        internal static string s_Scene = "";
        internal static bool s_Quit;
        static bool s_ShutDown;
        internal static string s_DataDir = "";
        internal static string s_ServerUrl;
        internal static string s_Version = "1.0";
        internal static SystemLanguage s_Language = SystemLanguage.English;

        // ---- logging

        internal static void Log(string line)
        {
            Console.WriteLine(line);
            UnityHost.RaiseLog(line);
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            // The engine's own and reflection frames are left out of the trace.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("Error: " + e.GetType().Name + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                string t = line.TrimEnd('\r');
                if (t.Length > 0 && !t.Contains(" System.") && !t.Contains("InvokeStub_") && !t.Contains("UnityEngine.StandIn."))
                    sb.Append('\n').Append(t);
            }
            Log(sb.ToString());
        }

        // ---- reflection on messages

        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Method(Type t, string name, int argc)
        {
            MethodInfo found;
            if (s_Methods.TryGetValue((t, name, argc), out found))
                return found;
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(object); k = k.BaseType)
            {
                foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            s_Methods[(t, name, argc)] = found;
            return found;
        }

        internal static MethodInfo MethodLoose(Type t, string name, int prefer)
        {
            return Method(t, name, prefer) ?? Method(t, name, 1 - prefer);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Method(mb.GetType(), message, 0);
            if (m != null)
                Call(mb, m, null);
        }

        internal static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
                return null;
            return new object[] { Convert(value, ps[0].ParameterType) };
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- object model

        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
                if (ReferenceEquals(list[i], item))
                    return i;
            return -1;
        }

        static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexOfRef(list, item);
            if (i >= 0)
                list.RemoveAt(i);
        }

        internal static void AddRoot(GameObject go)
        {
            if (IndexOfRef(s_Roots, go) < 0)
                s_Roots.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform))
                return go.m_Transform;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Log("Error: AddComponent: " + type.Name + " is not a component type");
                return null;
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_Behaviours.Add(mb);
                if (go.activeInHierarchy)
                    Awaken(mb);
            }
            return c;
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.m_Awake || mb.m_Destroyed)
                return;
            mb.m_Awake = true;
            Placeholders.Bind(mb);
            Send(mb, "Awake");
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnabled && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now)
                Activated(go);
            else if (was && !now)
                Deactivated(go);
        }

        static void Activated(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                if (!mb.m_Awake)
                    Awaken(mb);
                else if (mb.m_Enabled && !mb.m_OnEnabled)
                {
                    mb.m_OnEnabled = true;
                    Send(mb, "OnEnable");
                }
            }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf && go.activeInHierarchy)
                    Activated(ch.m_GameObject);
        }

        static void Deactivated(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                    continue;
                if (mb.m_OnEnabled)
                {
                    mb.m_OnEnabled = false;
                    Send(mb, "OnDisable");
                }
                Coroutines.Stop(mb, null);
            }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf)
                    Deactivated(ch.m_GameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.m_Awake || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                return;
            if (mb.m_Enabled && !mb.m_OnEnabled)
            {
                mb.m_OnEnabled = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.m_Enabled && mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void SetParent(Transform t, Transform parent, bool worldStays)
        {
            if (ReferenceEquals(t.m_Parent, parent))
                return;
            for (Transform p = parent; !ReferenceEquals(p, null); p = p.m_Parent)
                if (ReferenceEquals(p, t))
                    return;
            GameObject go = t.m_GameObject;
            bool was = go.activeInHierarchy;
            Vector3 pos = t.position, scale = t.lossyScale;
            Quaternion rot = t.rotation;
            if (ReferenceEquals(t.m_Parent, null))
                RemoveRef(s_Roots, go);
            else
                RemoveRef(t.m_Parent.m_Children, t);
            t.m_Parent = parent;
            if (ReferenceEquals(parent, null))
            {
                if (!go.m_Asset)
                    AddRoot(go);
            }
            else
                parent.m_Children.Add(t);
            if (worldStays)
            {
                t.position = pos;
                t.rotation = rot;
                Vector3 ps = ReferenceEquals(parent, null) ? Vector3.one : parent.lossyScale;
                t.m_LocalScale = new Vector3(Transform.Div(scale.x, ps.x), Transform.Div(scale.y, ps.y), Transform.Div(scale.z, ps.z));
            }
            ActiveChanged(go, was);
        }

        internal static GameObject NewChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_Asset = parent.m_GameObject.m_Asset;
            go.m_Placeholder = true;
            go.m_BindDepth = parent.m_GameObject.m_BindDepth;
            go.layer = parent.m_GameObject.layer;
            go.m_Transform.m_Parent = parent;
            parent.m_Children.Add(go.m_Transform);
            return go;
        }

        // ---- Destroy

        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj) || IndexOfRef(s_PendingDestroy, obj) >= 0)
                return;
            if (obj is Transform)
            {
                Log("Error: Destroying the Transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).m_GameObject : null);
            if (go != null && go.m_Asset)
            {
                Log("Error: Destroying assets is not permitted to avoid data loss.");
                return;
            }
            s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            GameObject go = obj as GameObject;
            if (go != null)
                DestroyGameObject(go);
            else if (obj is Component)
                DestroyComponent((Component)obj);
            else
                obj.m_Destroyed = true;
        }

        static readonly HashSet<int> s_Dying = new HashSet<int>();

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || !s_Dying.Add(go.m_Id))
                return;
            try
            {
                if (go.activeInHierarchy)
                    Deactivated(go);
                CallOnDestroy(go);
                if (ReferenceEquals(go.m_Transform.m_Parent, null))
                    RemoveRef(s_Roots, go);
                else
                    RemoveRef(go.m_Transform.m_Parent.m_Children, go.m_Transform);
                MarkDestroyed(go);
            }
            finally
            {
                s_Dying.Remove(go.m_Id);
            }
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awake && !mb.m_Destroyed)
                    Send(mb, "OnDestroy");
            }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                CallOnDestroy(ch.m_GameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Coroutines.Stop(mb, null);
                    RemoveRef(s_Behaviours, mb);
                }
            }
            foreach (Transform ch in go.m_Transform.m_Children)
                MarkDestroyed(ch.m_GameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Transform)
                return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_OnEnabled)
                {
                    mb.m_OnEnabled = false;
                    Send(mb, "OnDisable");
                }
                if (mb.m_Awake)
                    Send(mb, "OnDestroy");
                Coroutines.Stop(mb, null);
                RemoveRef(s_Behaviours, mb);
            }
            RemoveRef(c.m_GameObject.m_Components, c);
            c.m_Destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).m_GameObject : null);
            if (Object.IsNull(go))
                return;
            if (!ReferenceEquals(go.m_Transform.m_Parent, null))
            {
                Log("Warning: DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroy = true;
        }

        // ---- Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
            if (src == null)
            {
                // Objects that are neither GameObjects nor components are copied field by field,
                // so arrays and other referenced objects stay shared between copy and original,
                // unlike Unity, which copies their serialized data.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject dst = CopyTree(src, map, pairs);
            for (int i = 0; i < pairs.Count; i += 2)
            {
                CopyFields(pairs[i], pairs[i + 1], map);
                Placeholders.CopyKeepNull(pairs[i], pairs[i + 1]);
            }
            // Inspector references are part of the prefab, so a clone made inactive has them too.
            for (int i = 1; i < pairs.Count; i += 2)
                if (pairs[i] is MonoBehaviour)
                    Placeholders.Bind((MonoBehaviour)pairs[i]);
            dst.name = src.name + "(Clone)";
            if (ReferenceEquals(parent, null))
            {
                dst.m_Transform.m_LocalPosition = src.m_Transform.position;
                dst.m_Transform.m_LocalRotation = src.m_Transform.rotation;
                dst.m_Transform.m_LocalScale = src.m_Transform.lossyScale;
            }
            dst.m_Asset = false;
            SetAssetFlag(dst);
            if (ReferenceEquals(parent, null))
                AddRoot(dst);
            else
            {
                dst.m_Transform.m_Parent = parent;
                parent.m_Children.Add(dst.m_Transform);
            }
            if (dst.activeInHierarchy)
                Activated(dst);
            BindInactive(dst);
            return map[original];
        }

        // Unity wires inspector fields when an object is loaded, active or not: scripts that did not wake are bound here.
        static void BindInactive(GameObject go)
        {
            foreach (Component c in go.m_Components)
                if (c is MonoBehaviour && !go.activeInHierarchy)
                    Placeholders.Bind((MonoBehaviour)c);
            foreach (Transform ch in go.m_Transform.m_Children)
                BindInactive(ch.m_GameObject);
        }

        static void SetAssetFlag(GameObject go)
        {
            foreach (Transform ch in go.m_Transform.m_Children)
            {
                ch.m_GameObject.m_Asset = go.m_Asset;
                SetAssetFlag(ch.m_GameObject);
            }
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Placeholder = src.m_Placeholder;
            dst.m_BindDepth = src.m_BindDepth;
            dst.hideFlags = src.hideFlags;
            Transform st = src.m_Transform, dt = dst.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = dst;
                dst.m_Components.Add(n);
                if (n is MonoBehaviour)
                    s_Behaviours.Add((MonoBehaviour)n);
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (Transform ch in st.m_Children)
            {
                GameObject cc = CopyTree(ch.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        // Game scripts copy their serialized fields (as Unity does); the stand-ins' own components copy all fields.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Behaviour b = from as Behaviour;
            if (b != null)
                ((Behaviour)to).m_Enabled = b.m_Enabled;
            for (Type k = from.GetType(); k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
            {
                bool stub = k.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(stub || Placeholders.IsSerialized(f)))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object r;
                return map.TryGetValue(o, out r) ? r : o;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = v as IList;
            if (list != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                    copy.Add(Remap(e, map));
                return copy;
            }
            if (v != null && !v.GetType().IsValueType && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = s_Clone.Invoke(v, null);
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Placeholders.IsSerialized(f))
                        f.SetValue(copy, Remap(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        // ---- look-ups

        // Active scene objects breadth first; roots most recent first when newestFirst.
        internal static List<GameObject> SceneObjects(bool newestFirst)
        {
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < s_Roots.Count; i++)
            {
                GameObject r = s_Roots[newestFirst ? s_Roots.Count - 1 - i : i];
                if (r.activeInHierarchy)
                    result.Add(r);
            }
            for (int i = 0; i < result.Count; i++)
                foreach (Transform ch in result[i].m_Transform.m_Children)
                    if (ch.m_GameObject.m_ActiveSelf && !ch.m_GameObject.m_Destroyed)
                        result.Add(ch.m_GameObject);
            return result;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in SceneObjects(false))
            {
                Component c = go.Find(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        static Transform Child(Transform t, string name)
        {
            foreach (Transform ch in t.m_Children)
                if (ch.m_GameObject.name == name && !ch.m_Destroyed)
                    return ch;
            return null;
        }

        // A path below a placeholder that names a missing child makes a blank one (kept).
        internal static Transform FindPath(Transform t, string path, bool blanks)
        {
            Transform cur = t;
            foreach (string seg in path.Split('/'))
            {
                if (seg.Length == 0)
                    continue;
                Transform next = Child(cur, seg);
                if (next == null)
                {
                    if (!blanks || !cur.m_GameObject.m_Placeholder || cur.m_Destroyed)
                        return null;
                    next = NewChild(cur, seg).m_Transform;
                }
                cur = next;
            }
            return cur;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in SceneObjects(true))
                    if (go.name == name)
                        return go;
                return null;
            }
            bool rootOnly = name.StartsWith("/");
            string[] segs = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in SceneObjects(true))
            {
                if (go.name != segs[0] || (rootOnly && !ReferenceEquals(go.m_Transform.m_Parent, null)))
                    continue;
                // Unlike GameObject.Find in Unity, which gives null for a missing path, a missing
                // child below an object flagged as a placeholder is created here as a blank object
                // and can be returned.
                Transform t = segs.Length > 1 ? FindPath(go.m_Transform, segs[1], true) : go.m_Transform;
                if (t != null && t.m_GameObject.activeInHierarchy)
                    return t.m_GameObject;
            }
            return null;
        }

        internal static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in SceneObjects(true))
                if (go.tag == tag)
                    return go;
            return null;
        }

        static bool ActiveChain(GameObject go)
        {
            for (Transform t = go.m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
                if (!t.m_GameObject.m_ActiveSelf)
                    return false;
            return !go.m_Destroyed;
        }

        internal static Component FindInChildren(GameObject go, Type type)
        {
            if (!ActiveChain(go))
                return null;
            Component c = go.Find(type);
            if (c != null)
                return c;
            foreach (Transform ch in go.m_Transform.m_Children)
            {
                if (!ch.m_GameObject.m_ActiveSelf)
                    continue;
                c = FindInChildren(ch.m_GameObject, type);
                if (c != null)
                    return c;
            }
            return null;
        }

        internal static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            // Only each object's own active flag is checked, so with includeInactive false an
            // object below an inactive parent above the starting object still counts here, unlike
            // Unity, which goes by activeInHierarchy.
            if (!includeInactive && !go.m_ActiveSelf)
                return;
            foreach (Component c in go.m_Components)
                if (c is T && !c.m_Destroyed)
                    list.Add((T)(object)c);
            foreach (Transform ch in go.m_Transform.m_Children)
                CollectInChildren(ch.m_GameObject, includeInactive, list);
        }

        internal static Component FindInParent(GameObject go, Type type)
        {
            for (Transform t = go.m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                Component c = t.m_GameObject.Find(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
                return;
            bool found = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                MethodInfo m = MethodLoose(mb.GetType(), name, hasValue ? 1 : 0);
                if (m == null)
                    continue;
                found = true;
                object r = Call(mb, m, Args(m, value));
                if (r is IEnumerator)
                    Coroutines.Start(mb, (IEnumerator)r, name);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Log("Error: SendMessage " + name + " has no receiver!");
        }

        // ---- frames

        internal static void Frame()
        {
            s_Frame++;
            s_Delta = FrameTime * s_TimeScale;
            s_Time += s_Delta;
            s_EndOfFrame = false;
            Input.BeginFrame();
            // Scripts destroyed by any path leave the frame's list.
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            RunStarts();
            int steps = 0;
            while (s_FixedTime + FixedStep <= s_Time + 1e-6 && steps < 16)
            {
                s_FixedTime += FixedStep;
                steps++;
                s_InFixed = true;
                CallAll("FixedUpdate");
                TriggerWorld.Step(FixedStep);
                s_InFixed = false;
            }
            if (steps == 16)
                s_FixedTime = s_Time;
            CallAll("Update");
            Coroutines.Tick(false);
            Coroutines.TickInvokes();
            CallAll("LateUpdate");
            s_EndOfFrame = true;
            Coroutines.Tick(true);
            // Pending destroys run after the end-of-frame coroutines here, while Unity destroys
            // before rendering, so in Unity code resumed by WaitForEndOfFrame already sees those
            // objects gone.
            ProcessDestroys();
            LoadPendingScene();
            if (s_Quit)
                Shutdown();
        }

        // The player quits at the end of the frame: OnApplicationQuit to every script, then every object is disabled and destroyed.
        internal static void Shutdown()
        {
            if (s_ShutDown)
                return;
            s_ShutDown = true;
            Broadcast("OnApplicationQuit", null);
            foreach (GameObject go in s_Roots.ToArray())
                if (go.activeInHierarchy)
                    Deactivated(go);
            DestroyAll();
        }

        static void DestroyAll()
        {
            for (int guard = 0; guard < 5 && s_Roots.Count > 0; guard++)
                foreach (GameObject go in s_Roots.ToArray())
                    DestroyGameObject(go);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 5; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    any |= StartOne(mb);
                if (!any)
                    break;
            }
        }

        // What the player touches is on screen, so its scripts have had Start.
        internal static void StartObject(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour)
                    StartOne((MonoBehaviour)c);
        }

        static bool StartOne(MonoBehaviour mb)
        {
            if (mb.m_Started || !mb.m_Awake || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy || DestroyPending(mb))
                return false;
            // One destroyed in its Awake (a later singleton copy) never starts.
            if (IndexOfRef(s_PendingDestroy, mb) >= 0 || IndexOfRef(s_PendingDestroy, mb.m_GameObject) >= 0)
                return false;
            mb.m_Started = true;
            MethodInfo m = Method(mb.GetType(), "Start", 0);
            if (m == null)
                return true;
            object r = Call(mb, m, null);
            if (r is IEnumerator && !mb.m_Destroyed)
                Coroutines.Start(mb, (IEnumerator)r, null);
            return true;
        }

        // As in Unity, a script whose object was destroyed before its first frame (e.g. in Awake) never gets Start.
        static bool DestroyPending(MonoBehaviour mb)
        {
            if (IndexOfRef(s_PendingDestroy, (Object)mb) >= 0)
                return true;
            for (Transform t = mb.m_GameObject.m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
                if (IndexOfRef(s_PendingDestroy, (Object)t.m_GameObject) >= 0)
                    return true;
            return false;
        }

        internal static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy)
                    continue;
                Send(mb, message);
            }
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awake)
                    continue;
                MethodInfo m = Method(mb.GetType(), message, arg == null ? 0 : 1);
                if (m != null)
                    Call(mb, m, arg == null ? null : new[] { arg });
            }
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; s_PendingDestroy.Count > 0 && guard < 100; guard++)
            {
                Object[] list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
        }

        // ---- scenes

        internal static AsyncOperation RequestScene(string name)
        {
            s_PendingScene = name;
            AsyncOperation op = new AsyncOperation();
            s_PendingOps.Add(op);
            return op;
        }

        static void LoadPendingScene()
        {
            if (s_PendingScene == null)
                return;
            string name = s_PendingScene;
            s_PendingScene = null;
            List<GameObject> roots = Placeholders.BuildScene(name);
            if (roots == null)
            {
                Log("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in s_Roots.ToArray())
                if (!go.m_DontDestroy)
                    DestroyGameObject(go);
            ProcessDestroys();
            s_Scene = name;
            foreach (GameObject go in roots)
            {
                go.m_Asset = false;
                SetAssetFlag(go);
                AddRoot(go);
            }
            foreach (GameObject go in roots)
                if (go.activeInHierarchy)
                    Activated(go);
            foreach (GameObject go in roots)
                BindInactive(go);
            foreach (AsyncOperation op in s_PendingOps)
                op.Complete();
            s_PendingOps.Clear();
        }

        internal static void Clear()
        {
            DestroyAll();
            s_PendingDestroy.Clear();
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingScene = null;
            s_PendingOps.Clear();
            Coroutines.Clear();
            TriggerWorld.Clear();
            s_Frame = 0;
            s_Time = s_FixedTime = 0;
            s_Delta = 0f;
            s_TimeScale = 1f;
            s_Scene = "";
            s_Quit = s_ShutDown = false;
        }
    }
}
