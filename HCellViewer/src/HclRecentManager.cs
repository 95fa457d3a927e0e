/*
 * Stores whether each status bar item is visible as a list of StatusbarInfo elements, each holding
 * an id and a visible flag, under the StatusbarInfos section of the application settings. Saving
 * rewrites the whole list from a dictionary, and loading only updates entries the dictionary
 * already holds.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Manager;

namespace Hcl
{
    public class HclRecentManager : HclDlgRecentManager
    {
        public void SaveStatusbarInfos(Dictionary<String, Boolean> infos)
        {
            String[] keys   = { "id", "visible" };
            String[] values = new String[2];

            // Clearing first makes each save replace the stored list instead of adding to it.
            IniManager.Clear(PathManager.AppName, "StatusbarInfos", "StatusbarInfo", false);

            foreach (KeyValuePair<String, Boolean> kvp in infos)
            {
                values[0] = kvp.Key;
                // Boolean.ToString writes True or False, which is the form Boolean.Parse reads
                // back on load.
                values[1] = kvp.Value.ToString();
                IniManager.AddData(PathManager.AppName, "StatusbarInfos", "StatusbarInfo", keys, values, false);
            }
        }

        public void LoadStatusbarInfos(Dictionary<String, Boolean> infos)
        {
            String[] keys = { "id", "visible" };

            Int32 count = IniManager.GetElementCount(PathManager.AppName, "StatusbarInfos", "StatusbarInfo", false);
            for (Int32 i = 0; i < count; i++)
            {
                List<String> list = RecentManager.XmlToData(IniManager.GetElement(PathManager.AppName, "StatusbarInfos", "StatusbarInfo", i, false), keys);
                if (list != null)
                {
                    String id      = list[0];
                    Boolean flag   = Boolean.Parse(list[1]);
                    Boolean visble = true;

                    // Stored ids missing from the dictionary are skipped, so the caller's keys
                    // decide which items exist, and an entry is replaced only when the stored flag
                    // differs.
                    if (infos.TryGetValue(id, out visble) && flag != visble)
                    {
                        infos.Remove(id);
                        infos.Add(id, flag);
                    }
                }
            }
        }
    }
}
