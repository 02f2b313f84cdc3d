// Stand-in for Unity's PlayerPrefs: the saved values are kept in a plain file, PlayerPrefs.txt in
// the working folder, so progress survives a restart.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> saved;

        static Dictionary<string, string> Saved => saved ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Saved.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Saved.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Saved[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Saved.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(path, Saved.Select(p => p.Key + "\t" + p.Value));
    }
}
