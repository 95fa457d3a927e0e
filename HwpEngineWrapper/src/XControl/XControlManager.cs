using System;
using System.Collections.Generic;
using BriraTor;

namespace XControl
{
    /// <summary>
    /// Joins the managed dialogs to the native dialog code of an engine: keeps the agents that
    /// the engine calls back, the dialogs' id tables and the open dialog implementations. An
    /// engine's manager derives from it and passes the dialog calls to its engine.
    /// </summary>
    public abstract class XControlManager : IDisposable
    {
        private readonly List<IAgent> m_Agents = new List<IAgent>();
        private readonly Dictionary<string, DialogIDTable> m_Tables = new Dictionary<string, DialogIDTable>();
        private readonly List<XControlDialogImpl> m_Impls = new List<XControlDialogImpl>();
        private bool m_Disposed;

        public void AddAgent(IAgent agent)
        {
            if (agent != null && !m_Agents.Contains(agent))
                m_Agents.Add(agent);
        }

        public void RemoveAgent(IAgent agent)
        {
            m_Agents.Remove(agent);
        }

        /// <summary>
        /// The agent added last, or null.
        /// </summary>
        public IAgent GetAgent()
        {
            return m_Agents.Count > 0 ? m_Agents[m_Agents.Count - 1] : null;
        }

        public void RegisterDialogIdTable(DialogIDTable table)
        {
            m_Tables[table.GetDialogID()] = table;
        }

        /// <summary>
        /// Null for a dialog the native side does not drive.
        /// </summary>
        public DialogIDTable GetDialogIdTable(string id)
        {
            if (id == null)
                return null;
            DialogIDTable table;
            return m_Tables.TryGetValue(id, out table) ? table : null;
        }

        public XControlDialogImpl CreateDialogImpl(string id, IDialogUI dialogUI)
        {
            XControlDialogImpl impl = new XControlDialogImpl(this, id, dialogUI);
            m_Impls.Add(impl);
            return impl;
        }

        /// <summary>
        /// Asks the agent for the managed dialog of a native dialog id, joined to a new
        /// implementation; null when no agent can make it.
        /// </summary>
        public IDialogUI CreateDialogUI(string id)
        {
            IAgent agent = GetAgent();
            if (agent == null)
                return null;
            XControlDialogImpl impl = new XControlDialogImpl(this, id, null);
            IDialogUI ui = agent.CreateDialogUI(id, impl);
            if (ui == null)
                return null;
            impl.SetDialogUI(ui);
            m_Impls.Add(impl);
            return ui;
        }

        public IReadOnlyList<XControlDialogImpl> GetDialogImpls()
        {
            return m_Impls;
        }

        internal bool InvokeDialog(XControlDialogImpl impl, string ctrlId, string method, TalretecParameterSet args, TalretecParameterSet result)
        {
            return OnInvokeDialog(impl.GetDialogID(), ctrlId, method, args, result);
        }

        internal void ReleaseDialogImpl(XControlDialogImpl impl)
        {
            m_Impls.Remove(impl);
        }

        /// <summary>
        /// Runs one call of a managed dialog in the engine's native dialog code; false when
        /// nothing handled it.
        /// </summary>
        protected abstract bool OnInvokeDialog(string dialogId, string ctrlId, string method, TalretecParameterSet args, TalretecParameterSet result);

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_Disposed)
                return;
            if (disposing)
            {
                foreach (XControlDialogImpl impl in m_Impls.ToArray())
                    impl.Dispose();
                m_Impls.Clear();
                m_Agents.Clear();
                m_Tables.Clear();
            }
            m_Disposed = true;
        }
    }
}
