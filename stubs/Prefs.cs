// Replacement, written from its callers in Savedata.cs, for the outside PreviewLabs "Prefs" script:
// integer settings kept in memory and flushed to one plain text file, a "key=value" line each, in
// Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
    public static class Prefs
    {
        private static readonly Dictionary<string, int> values_ = new Dictionary<string, int>();
        private static int loadedVersion_ = -1;

        private static string path_ { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        /// <summary>0 when the key was never set.</summary>
        public static int GetInt(string key)
        {
            return values().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values()[key] = value;
        }

        public static void Flush()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values()) lines.Add(pair.Key + "=" + pair.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(path_, lines);
        }

        // The first use after the folder is set reads what was flushed there.
        private static Dictionary<string, int> values()
        {
            if (loadedVersion_ == Application.persistentDataPathVersion_) return values_;
            loadedVersion_ = Application.persistentDataPathVersion_;
            values_.Clear();
            if (!File.Exists(path_)) return values_;
            foreach (string line in File.ReadAllLines(path_))
            {
                int split = line.LastIndexOf('=');
                if (0 < split) values_[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
            return values_;
        }
    }
}
