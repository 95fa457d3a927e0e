/*
 * Reads the whole file into a list of lines, finds the key with FindKey and, for a write, edits
 * that list and writes every line back. Reads never change the file. GetInt builds on GetString,
 * and SetString creates the file, the section or the key when it is missing.
 */
using System.Collections.Generic;
using System.IO;

namespace EvriLor.Update.UpdateControl.Util
{
    /// <summary>
    /// Reads and writes "[Section]" / "Key=Value" files such as Update.log. Section and key are
    /// matched without regard to case; a missing file, section or key gives the default.
    /// </summary>
    internal class INIManager
    {
        public static string GetString(object section, object key, string defaultValue, string file)
        {
            List<string> lines = ReadLines(file);
            int index = FindKey(lines, section.ToString(), key.ToString(), out int sectionEnd);
            // The value is everything after the first '=' of the raw line, untrimmed, so "Name =
            // A=B" gives " A=B".
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1);
        }

        public static int GetInt(object section, object key, int defaultValue, string file)
        {
            int value;
            // A missing key gives the empty string, which fails the parse, so defaultValue is
            // returned.
            return int.TryParse(GetString(section, key, string.Empty, file), out value) ? value : defaultValue;
        }

        public static void SetString(string section, string key, string value, string file)
        {
            List<string> lines = ReadLines(file);
            int index = FindKey(lines, section, key, out int sectionEnd);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                // When the section is missing, its header is appended and sectionEnd is set to the
                // new count, so the Insert below appends the key after the header.
                if (sectionEnd < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count;
                }
                lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(file, lines.ToArray());
        }

        private static List<string> ReadLines(string file)
        {
            return File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
        }

        /// <summary>
        /// Index of the key's line, or -1; sectionEnd is where a new key of the section goes, or -1
        /// when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // The next header ends the matched section, so a later section with the same
                    // name is never searched.
                    if (inSection)
                        return -1;
                    inSection = string.Compare(line.Substring(1, line.Length - 2), section, true) == 0;
                    if (inSection)
                        sectionEnd = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0)
                    continue;
                // Every non-blank line of the section moves sectionEnd. For
                // "[Main]","Name=A","","[Patch]", a new Main key goes at index 2, before the blank
                // line.
                sectionEnd = i + 1;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Compare(line.Substring(0, eq).Trim(), key, true) == 0)
                    return i;
            }
            return -1;
        }
    }
}
