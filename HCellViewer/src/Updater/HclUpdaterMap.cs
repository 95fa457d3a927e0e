/*
 * Holds, per updater name, the action id and flag it is registered with, in one static dictionary
 * created on first use.
 */
namespace Hcl.Updater
{
    using System.Collections.Generic;

    /// <summary>
    /// Updater와 AttributeUtility의 연결 정보 Map 
    /// </summary>
    internal static class HclUpdaterMap
    {
        public static Dictionary<string, KeyValuePair<int, int>> map;

        static HclUpdaterMap()
        {
            map = new Dictionary<string, KeyValuePair<int, int>>();
        }

        internal static void ADD(string updaterName, int actionId, int flag)
        {
            // Dictionary.Add throws ArgumentException if the same updater name is added twice.
            map.Add(updaterName, new KeyValuePair<int, int>(actionId, flag));
        }
    }
}
