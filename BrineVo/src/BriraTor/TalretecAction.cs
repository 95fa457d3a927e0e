using System;
using System.Security.Permissions;

namespace BriraTor
{
    /// <summary>
    /// An engine action that an app module's action manager creates for one action id.
    /// </summary>
    public class TalretecAction : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Wraps a native action and releases it when disposed or finalized.
        /// </summary>
        public unsafe TalretecAction(CTalretecAction* native)
        {
            m_Native = native;
        }

        ~TalretecAction() { Dispose(false); }

        // MarshalByRefObject
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// The id of the parameter set the action takes.
        /// </summary>
        public unsafe int GetSetId()
        {
            return Module1.ActionGetSetId(m_Native);
        }

        /// <summary>
        /// Fills set with the action's current values. A null set is left alone.
        /// </summary>
        public unsafe bool GetDefault(TalretecParameterSet set)
        {
            return Module1.ActionGetDefault(m_Native, set == null ? null : set.GetNative());
        }

        /// <summary>
        /// Runs the action with set as its arguments; set may be null for actions without any.
        /// </summary>
        public unsafe bool Execute(TalretecParameterSet set)
        {
            return Module1.ActionExecute(m_Native, set == null ? null : set.GetNative());
        }

        /// <summary>
        /// Shows the action's dialog for set and returns its result (1, IDOK, when accepted).
        /// </summary>
        public unsafe int PopupDlg(TalretecParameterSet set)
        {
            return Module1.ActionPopupDlg(m_Native, set == null ? null : set.GetNative());
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_Native != null)
            {
                Module1.ActionRelease(m_Native);
                m_Native = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe CTalretecAction* m_Native;
    }
}
