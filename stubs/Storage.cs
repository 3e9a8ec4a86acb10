// Stand-in for the game engine (UnityEngine): PlayerPrefs in a plain-text file, Resources read from
// files beside the program, and the SceneManager over the scenes the host registers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, one key a line: name, type (int, float or
    /// string) and value, separated by tabs. Read at first use; written by Save and on quit.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (!File.Exists(file)) return prefs;
                foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                {
                    switch (parts[1])
                    {
                        case "int": prefs[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture); break;
                        case "float": prefs[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture); break;
                        default: prefs[parts[0]] = parts[2]; break;
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value;

        public static void Save() => File.WriteAllLines(file, Prefs.Select(p =>
            p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path.prefab beside the program: a game object kept out of the scene,
        /// named after the file, with one child per non-empty line. An empty file is a blank
        /// placeholder; no file gives null.
        /// </summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            var go = new GameObject(Path.GetFileNameWithoutExtension(file));
            foreach (var line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
                new GameObject(line.Trim()).transform.SetParent(go.transform);
            Host.MakePrefab(go);
            return go;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };
        public static void LoadScene(string sceneName) => Host.RequestLoad(Host.SceneIndex(sceneName));
        public static void LoadScene(int sceneBuildIndex) => Host.RequestLoad(sceneBuildIndex);
    }
}
