// Stand-in for UnityEngine.Application and PlayerPrefs (prefs kept as JSON in the data folder, written on every change).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Application
    {
        /// <summary>
        /// Always true here, while Unity reports false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; }
        public static string version { get { return Engine.s_Version; } }
        public static SystemLanguage systemLanguage { get { return Engine.s_Language; } }
        public static string persistentDataPath { get { return Engine.s_DataDir; } }

        // The page opens in another app: the game goes to the background and comes back.
        public static void OpenURL(string url)
        {
            Engine.Log("Application.OpenURL: " + url);
            Engine.Broadcast("OnApplicationPause", true);
            Engine.Broadcast("OnApplicationPause", false);
        }

        // The player shuts down at the end of the frame (Engine.Shutdown).
        public static void Quit()
        {
            Engine.Log("Application.Quit");
            Engine.s_Quit = true;
        }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestScene(levelName); }
    }

    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_File;

        internal static void Load(string dir)
        {
            s_Values.Clear();
            s_File = Path.Combine(dir, "PlayerPrefs.json");
            if (!File.Exists(s_File))
                return;
            foreach (JProperty p in JObject.Parse(File.ReadAllText(s_File)).Properties())
            {
                if (p.Value.Type == JTokenType.Integer)
                    s_Values[p.Name] = p.Value.Value<int>();
                else if (p.Value.Type == JTokenType.Float)
                    s_Values[p.Name] = p.Value.Value<float>();
                else
                    s_Values[p.Name] = p.Value.Value<string>();
            }
        }

        internal static void Unload()
        {
            s_Values.Clear();
            s_File = null;
        }

        public static void Save()
        {
            // Before Load or after Unload no file is set, so nothing is written, unlike Unity,
            // whose Save writes the prefs to its own store.
            if (s_File == null)
                return;
            JObject o = new JObject();
            foreach (KeyValuePair<string, object> kv in s_Values)
                o[kv.Key] = JToken.FromObject(kv.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            File.WriteAllText(s_File, o.ToString());
        }

        static void Set(string key, object value)
        {
            s_Values[key] = value;
            Save();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static void DeleteAll()
        {
            s_Values.Clear();
            Save();
        }
    }
}
