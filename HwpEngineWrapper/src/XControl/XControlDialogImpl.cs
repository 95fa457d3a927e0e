using System;
using System.Collections.Generic;
using BriraTor;

namespace XControl
{
    /// <summary>
    /// The native side of one shown dialog: the managed dialog sends it its events and asks it
    /// for data by control id and method name; the manager hands the call to the engine.
    /// </summary>
    public class XControlDialogImpl : IDisposable
    {
        private XControlManager m_Manager;
        private readonly string m_DialogID;
        private IDialogUI m_DialogUI;
        private readonly Stack<bool> m_EventLocks = new Stack<bool>();

        public XControlDialogImpl(XControlManager manager, string dialogID, IDialogUI dialogUI)
        {
            m_Manager = manager;
            m_DialogID = dialogID;
            m_DialogUI = dialogUI;
        }

        public string GetDialogID()
        {
            return m_DialogID;
        }

        internal void SetDialogUI(IDialogUI dialogUI)
        {
            m_DialogUI = dialogUI;
        }

        public IDialogUI GetDialogUI()
        {
            return m_DialogUI;
        }

        /// <summary>
        /// While the top lock is set, the control events ("Event...") that the native side caused
        /// itself are not sent back to it.
        /// </summary>
        public void PushEventLock(bool eventLock)
        {
            m_EventLocks.Push(eventLock);
        }

        public void PopEventLock()
        {
            if (m_EventLocks.Count > 0)
                m_EventLocks.Pop();
        }

        public bool IsEventLocked()
        {
            return m_EventLocks.Count > 0 && m_EventLocks.Peek();
        }

        public bool Invoke(string id, string method, TalretecParameterSet args = null, TalretecParameterSet result = null)
        {
            if (m_Manager == null)
                return false;
            if (method != null && method.StartsWith("Event", StringComparison.Ordinal) && IsEventLocked())
                return false;
            return m_Manager.InvokeDialog(this, id, method, args, result);
        }

        public void Dispose()
        {
            if (m_Manager != null)
            {
                m_Manager.ReleaseDialogImpl(this);
                m_Manager = null;
            }
            m_DialogUI = null;
            m_EventLocks.Clear();
        }
    }
}
