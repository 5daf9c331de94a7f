// Stand-in for the Unity player's controls, used by the example host and the tests (never by the game): boot, scenes, frames, taps, dump.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine.StandIn
{
    public static class UnityHost
    {
        public static event Action<string> Log;

        internal static void RaiseLog(string line)
        {
            Action<string> h = Log;
            if (h != null)
                h(line);
        }

        public static bool QuitRequested { get { return Engine.s_Quit; } }
        public static string CurrentScene { get { return Engine.s_Scene; } }

        // Reads GAME_DATA_DIR, GAME_SERVER_URL, GAME_RANDOM_SEED, GAME_VERSION and GAME_LANGUAGE, then the prefs and the resource list.
        public static void Boot()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Engine.s_DataDir = string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "GameData") : Path.GetFullPath(dir);
            Directory.CreateDirectory(Engine.s_DataDir);
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            Engine.s_ServerUrl = string.IsNullOrEmpty(url) ? null : url;
            int seed;
            Random.s_Rng = int.TryParse(Environment.GetEnvironmentVariable("GAME_RANDOM_SEED"), out seed) ? new System.Random(seed) : new System.Random();
            string version = Environment.GetEnvironmentVariable("GAME_VERSION");
            Engine.s_Version = string.IsNullOrEmpty(version) ? "1.0" : version;
            SystemLanguage lang;
            Engine.s_Language = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE") ?? "", true, out lang) ? lang : SystemLanguage.English;
            PlayerPrefs.Load(Engine.s_DataDir);
            Placeholders.LoadList(Path.Combine(AppContext.BaseDirectory, "Resources", "Resources.txt"));
        }

        // Forgets the prefs, destroys every object and forgets scenes, coroutines, time and input, so a test can Boot again.
        public static void Reset()
        {
            // Prefs first: what is saved only on quit is lost when the run just stops.
            PlayerPrefs.Unload();
            Engine.Clear();
            Placeholders.Clear();
            Input.Clear();
        }

        public static void RegisterScene(string name, IEnumerable<string> lines) { Placeholders.RegisterScene(name, lines); }

        // A line of inspector values, `<root>[ > <child>] {values}`, applies to that object for this load only.
        public static void LoadScene(string name, string values = null)
        {
            Placeholders.ValuesForLoad(name, values);
            Engine.RequestScene(name);
        }

        public static void Frame() { Engine.Frame(); }

        // The player quits now, as at the end of a frame.
        public static void Quit()
        {
            Application.Quit();
            Engine.Shutdown();
        }

        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Engine.FrameTime - 1e-4);
            for (int i = 0; i < frames && !Engine.s_Quit; i++)
                Engine.Frame();
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        static bool NameIs(GameObject go, string name)
        {
            return go.name == name || go.name == name + "(Clone)";
        }

        // An active object by path from any active object of the first name ("UI Root/SetNickUI") or by name anywhere;
        // a segment "Name[n]" takes the n-th (from 0) of several active objects of that name.
        public static GameObject Find(string nameOrPath)
        {
            string[] segs = nameOrPath.Trim('/').Split('/');
            int skip0;
            string first = Segment(segs[0], out skip0);
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                if (!NameIs(go, first))
                    continue;
                Transform t = go.m_Transform;
                for (int i = 1; i < segs.Length && t != null; i++)
                {
                    int skip;
                    string name = Segment(segs[i], out skip);
                    Transform next = null;
                    foreach (Transform ch in t.m_Children)
                        if (NameIs(ch.m_GameObject, name) && ch.m_GameObject.activeInHierarchy && skip-- == 0)
                        {
                            next = ch;
                            break;
                        }
                    t = next;
                }
                if (t != null && skip0-- == 0)
                    return t.m_GameObject;
            }
            return null;
        }

        static string Segment(string seg, out int index)
        {
            index = 0;
            int k = seg.LastIndexOf('[');
            if (k > 0 && seg.EndsWith("]") && int.TryParse(seg.Substring(k + 1, seg.Length - k - 2), out index))
                return seg.Substring(0, k);
            return seg;
        }

        static GameObject Require(string nameOrPath)
        {
            GameObject go = Find(nameOrPath);
            if (go == null)
                throw new InvalidOperationException("No active object '" + nameOrPath + "' in scene '" + Engine.s_Scene + "'.");
            return go;
        }

        // What a wired NGUI button does: call that method on the first script of the object, or of the nearest object
        // above it, that has it; a disabled button on the object ignores the tap.
        // A GameObject argument names an active object, else a prefab of the resource list (an inspector reference).
        public static object Tap(string nameOrPath, string method, string arg = null)
        {
            GameObject go = Require(nameOrPath);
            Behaviour button = go.Find(typeof(IButton)) as Behaviour;
            if (button != null && !button.enabled)
            {
                Engine.Log("Tap refused: the button of '" + nameOrPath + "' is disabled.");
                return null;
            }
            Engine.StartObject(go);
            for (Transform t = go.m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
                foreach (Component c in t.m_GameObject.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed)
                        continue;
                    MethodInfo m = Engine.MethodLoose(mb.GetType(), method, arg == null ? 0 : 1);
                    if (m == null)
                        continue;
                    object[] args = null;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1)
                        args = new[] { ConvertArg(arg, ps[0].ParameterType) };
                    object r = Engine.Call(mb, m, args);
                    if (r is IEnumerator)
                        return Coroutines.Start(mb, (IEnumerator)r, method);
                    return r;
                }
            throw new InvalidOperationException("No script on '" + nameOrPath + "' or above it has a method '" + method + "'.");
        }

        static object ConvertArg(string arg, Type type)
        {
            if (arg == null)
                return Engine.Convert(null, type);
            if (type == typeof(GameObject))
                return Resources.Load<GameObject>(arg) ?? Require(arg);
            if (typeof(Component).IsAssignableFrom(type))
                return Require(arg).Find(type);
            return Engine.Convert(arg, type);
        }

        public static void Type(string nameOrPath, string text)
        {
            GameObject go = Require(nameOrPath);
            Engine.StartObject(go);
            List<Component> list = new List<Component>();
            Engine.CollectInChildren(go, false, list);
            foreach (Component c in list)
            {
                ITextInput input = c as ITextInput;
                if (input != null)
                {
                    input.TypeText(text);
                    return;
                }
            }
            throw new InvalidOperationException("No text input on '" + nameOrPath + "'.");
        }

        // One line per active object, indented by depth, with the dump text of its components.
        public static string Dump(string root = null)
        {
            StringBuilder sb = new StringBuilder();
            if (root != null)
                Dump(Require(root), 0, sb);
            else
                foreach (GameObject go in Engine.s_Roots.ToArray())
                    if (go.activeInHierarchy)
                        Dump(go, 0, sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.m_Components)
            {
                IDumpText d = c as IDumpText;
                if (d != null && !c.m_Destroyed)
                    sb.Append(" [").Append(c.GetType().Name).Append(": ").Append(d.DumpText).Append(']');
            }
            sb.Append('\n');
            foreach (Transform ch in go.m_Transform.m_Children)
                if (ch.m_GameObject.m_ActiveSelf)
                    Dump(ch.m_GameObject, depth + 1, sb);
        }
    }
}
