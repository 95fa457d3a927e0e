using System;

namespace HclAppModule
{
    /// <summary>
    /// The rights the DRM module grants the open document: whether an action may be enabled or
    /// run and whether a file may be inserted. Each answer comes from the native DRM module.
    /// </summary>
    public class HclDRMManagerProxy
    {
        private static HclDRMManagerProxy s_instance = null;

        private HclDRMManagerProxy()
        {
        }

        public static HclDRMManagerProxy Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new HclDRMManagerProxy();
                }
                return s_instance;
            }
        }

        public unsafe bool CheckActionEnable(int actionID)
        {
            return Module1.HclDRMCheckAction(actionID, null, IntPtr.Zero, false);
        }

        public unsafe bool CheckActionExecute(int actionID)
        {
            return Module1.HclDRMCheckAction(actionID, null, IntPtr.Zero, true);
        }

        /// <summary>Whether the command may run; a refusal is shown on the window given.</summary>
        public unsafe bool CheckActionExecute(string actionName, IntPtr hwnd)
        {
            fixed (char* name = actionName)
            {
                return Module1.HclDRMCheckAction(0, (ushort*)name, hwnd, true);
            }
        }

        public unsafe bool CheckInsertEnabled(string fileName)
        {
            fixed (char* name = fileName)
            {
                return Module1.HclDRMCheckInsert((ushort*)name);
            }
        }
    }
}
