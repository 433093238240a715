// Stand-in for Unity's device services: saved preferences, level loading and the Android loading
// spinner. Preferences are kept in a file in the working folder; a level asked for is only recorded.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return values.GetValueOrDefault(key, "");
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out int value) ? value : 0;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>The stand-in's own: the level that the game asked for last, for the one that runs it.</summary>
        public static int? levelToLoad;

        public static void LoadLevel(int index)
        {
            levelToLoad = index;
            PlayerLoop.Say("load level " + index);
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large
    }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            Handheld.style = style;
        }

        public static void StartActivityIndicator()
        {
            PlayerLoop.Say("spinner started (" + style + ")");
        }
    }
}
