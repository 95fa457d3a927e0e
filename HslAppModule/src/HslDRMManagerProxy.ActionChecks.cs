using System;

namespace HslAppModule
{
    public partial class HslDRMManagerProxy
    {
        /// <summary>
        /// Whether the document's rights allow the action to be enabled. The rights come from the
        /// native DRM module of the document (docHandle); false when it does not allow it.
        /// </summary>
        public unsafe bool CheckActionEnable(int actionID, IntPtr docHandle)
        {
            return Module1.DRMCheckAction(docHandle.ToPointer(), actionID, null, false);
        }

        public unsafe bool CheckActionEnable(string actionName, IntPtr docHandle)
        {
            fixed (char* name = actionName)
            {
                return Module1.DRMCheckAction(docHandle.ToPointer(), 0, (ushort*)name, false);
            }
        }

        /// <summary>Whether the document's rights allow the action to run now.</summary>
        public unsafe bool CheckActionExecute(int actionID, IntPtr docHandle)
        {
            return Module1.DRMCheckAction(docHandle.ToPointer(), actionID, null, true);
        }

        public unsafe bool CheckActionExecute(string actionName, IntPtr docHandle)
        {
            fixed (char* name = actionName)
            {
                return Module1.DRMCheckAction(docHandle.ToPointer(), 0, (ushort*)name, true);
            }
        }
    }
}
