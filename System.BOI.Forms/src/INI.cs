/*
 * Reads and writes key=value settings in config.ini beside the program. Both methods read the
 * whole file and track the current section from trimmed "[name]" lines; Load returns the first
 * matching value in that section or def, and Save rewrites the whole file, either replacing the
 * key's line or inserting a new one.
 */
using System.Collections.Generic;
using System.IO;

namespace System.BOI.Common
{
    /// <summary>
    /// Settings kept as "key=value" lines under "[section]" headers in config.ini in the program's folder.
    /// </summary>
    public class INI
    {
        static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");

        public static string Load(string section, string key, string def)
        {
            if (!File.Exists(FilePath)) return def;
            string now = "";
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string s = line.Trim();
                // A key matches only as the exact prefix "key=" after trimming, so spaces before
                // '=' hide it.
                if (s.StartsWith("[") && s.EndsWith("]")) now = s.Substring(1, s.Length - 2);
                else if (now == section && s.StartsWith(key + "=")) return s.Substring(key.Length + 1);
            }
            return def;
        }

        public static void Save(string section, string key, string value)
        {
            List<string> lines = new List<string>();
            if (File.Exists(FilePath)) lines.AddRange(File.ReadAllLines(FilePath));
            int at = -1;
            string now = "";
            for (int i = 0; i < lines.Count; i++)
            {
                string s = lines[i].Trim();
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    now = s.Substring(1, s.Length - 2);
                    if (now == section) at = i + 1;
                }
                else if (now == section)
                {
                    if (s.StartsWith(key + "="))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(FilePath, lines);
                        return;
                    }
                    // New keys go after the section's last non-blank line, ahead of any trailing
                    // blank lines.
                    if (s.Length > 0) at = i + 1;
                }
            }
            // With no such section, a header is appended and the key follows it at the end.
            if (at < 0)
            {
                lines.Add("[" + section + "]");
                at = lines.Count;
            }
            lines.Insert(at, key + "=" + value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
