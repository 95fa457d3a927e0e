using System;
using System.Runtime.InteropServices;
using Talretec.Controls.Manager;

namespace Hcl
{
    /// <summary>
    /// The input language of the current thread, as a Windows language id.
    /// </summary>
    internal static class ImmUtil
    {
        private const uint KLF_ACTIVATE = 0x00000001;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadKeyboardLayout(string pwszKLID, uint flags);

        public static int GetHimLang()
        {
            return EditExt.Instance.GetHimLang();
        }

        /// <summary>
        /// Activates the keyboard layout of the language id.
        /// </summary>
        public static void SetHimLang(int langId)
        {
            LoadKeyboardLayout(langId.ToString("X8"), KLF_ACTIVATE);
        }
    }
}
