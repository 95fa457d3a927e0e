using System;
using System.Collections.Generic;
using System.Linq;

namespace Hword
{
    /// <summary>
    /// Helpers of the viewer on file names and file-dialog filters.
    /// </summary>
    public static class HwordUtil
    {
        /// <summary>
        /// Takes the "*.hwp" pattern out of a file-dialog filter ("description|patterns|..."),
        /// which the viewer leaves to its sibling app; a pair left with no pattern is dropped.
        /// Example: "All|*.hwp;*.docx|Hwp|*.hwp" gives "All|*.docx".
        /// </summary>
        public static string RemoveHwpFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return filter;

            string[] parts = filter.Split('|');
            List<string> result = new List<string>();
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                string[] patterns = parts[i + 1].Split(';')
                    .Where(p => !string.Equals(p.Trim(), "*.hwp", StringComparison.OrdinalIgnoreCase))
                    .ToArray();
                if (patterns.Length == 0)
                    continue;

                result.Add(parts[i]);
                result.Add(string.Join(";", patterns));
            }

            return string.Join("|", result);
        }

        /// <summary>
        /// Whether the file is an auto-save copy that the engine made; such documents show only
        /// their title.
        /// </summary>
        public static bool IsAutoSavedFile(string filePath)
        {
            return HwordApp.Instance.EngineProxy.IsAutoSavedFile(filePath);
        }
    }
}
