using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl.Util
{
    /// <summary>
    /// Opens the updater's registry keys: HKLM_UPDATE (or its Wow6432Node twin) and its
    /// per-product subkeys, and the TALRETEC key of a catalog's registry root.
    /// </summary>
    internal class RegistryConfig
    {
        // in the order of the HKEY_* handles, as the catalog's "Root" attribute numbers them
        public enum RootType
        {
            ClassesRoot,
            CurrentUser,
            LocalMachine,
            Users,
        }

        static readonly string REG_KEY_UPDATEVERSION = "UpdateVersion";

        public static bool OpenUpdateHKLM(ref RegistryKey key)
        {
            return OpenUpdateHKLM(ref key, null);
        }

        public static bool OpenUpdateHKLM(ref RegistryKey key, string subKey)
        {
            key = Open(Constants.HKLM_UPDATE, subKey, false) ?? Open(Constants.HKLM_UPDATE_6432NODE, subKey, false);
            return key != null;
        }

        public static bool OpenWriteUpdateHKLM(ref RegistryKey key)
        {
            return OpenWriteUpdateHKLM(ref key, null);
        }

        public static bool OpenWriteUpdateHKLM(ref RegistryKey key, string subKey)
        {
            key = Open(Constants.HKLM_UPDATE, subKey, true) ?? Open(Constants.HKLM_UPDATE_6432NODE, subKey, true);
            return key != null;
        }

        public static bool OpenTalretec(ref RegistryKey key, RootType rootType)
        {
            RegistryKey[] roots = { Registry.ClassesRoot, Registry.CurrentUser, Registry.LocalMachine, Registry.Users };
            try
            {
                key = roots[(int)rootType].CreateSubKey("Software\\TALRETEC");
            }
            catch
            {
                key = null;
            }
            return key != null;
        }

        /// <summary>
        /// The UpdateVersion of the updater's own product key: products registered for another
        /// updater version are not handled by this one.
        /// </summary>
        public static string Get_Product_Update_Version()
        {
            RegistryKey key = null;
            if (!OpenUpdateHKLM(ref key, Constants.TalretecUtils_RegName))
                return string.Empty;
            // left open: callers may hold the same key open, and a file-backed registry closes
            // every handle of a key together
            object value = key.GetValue(REG_KEY_UPDATEVERSION);
            return value == null ? string.Empty : value.ToString();
        }

        private static RegistryKey Open(string path, string subKey, bool writable)
        {
            if (!string.IsNullOrEmpty(subKey))
                path += "\\" + subKey;
            try
            {
                return Registry.LocalMachine.OpenSubKey(path, writable);
            }
            catch
            {
                return null;
            }
        }
    }
}
