using System;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using XControl;
using Hwp.XControl;
using HwpDialogModule;

namespace Hwp.Dlg
{
	/// <summary>
	/// Dialog Manager.
	/// </summary>
    public sealed class XDialogManager : MarshalByRefObject, IDisposable
    {
		/// <summary>
		/// The manager owns both fields; Dispose releases them and clears the shared agent
		/// registered through Utility.
		/// </summary>
		XControlManager m_XControlManager = null;
		Agent m_XControlAgent = null;
		// Agent most recently handed to Utility by any manager.
		static Agent s_RegisteredAgent = null;
        public XDialogManager(Engine engine)
        {
            // Creates its own manager, which Dispose later disposes like the injected one.
            m_XControlManager = new HwpXControlManager();	
            m_XControlAgent = new Agent(engine);
			m_XControlManager.AddAgent(m_XControlAgent);
			s_RegisteredAgent = m_XControlAgent;
			Utility.SetAgent(m_XControlAgent);
        }

        /// <summary>
        /// The passed manager becomes owned here: Dispose disposes it even though the caller
        /// created it.
        /// </summary>
        public XDialogManager(XControlManager manager, Engine engine)
        {
			m_XControlManager = manager;
			m_XControlAgent = new Agent(engine);
			m_XControlManager.AddAgent(m_XControlAgent);
			// Utility holds a single agent, so the most recently constructed manager replaces any
			// earlier one.
			s_RegisteredAgent = m_XControlAgent;
			Utility.SetAgent(m_XControlAgent);        
        }

        /// <summary>
        /// Returning null gives the remoting proxy an infinite lease, so the object lives until
        /// Dispose.
        /// </summary>
        [System.Security.SecurityCritical]
        public override object InitializeLifetimeService()
        { 
		    // InitializeLifetimeService returns null, so .NET does not destroy this object 
		    return null; 
	    }

        /// <summary>
        /// Safe to call twice; each field is nulled after disposal and checked before use.
        /// </summary>
        public void Dispose()
		{
			if (m_XControlManager != null)
			{
				m_XControlManager.Dispose();
				m_XControlManager = null;
			}

			if (m_XControlAgent != null)
			{
				m_XControlAgent.Dispose();
                if (ReferenceEquals(s_RegisteredAgent, m_XControlAgent))
                {
                    // Clears the shared agent, when it is this manager's, so later Utility calls do not reach a disposed agent.
                    s_RegisteredAgent = null;
                    Utility.SetAgent(null);
                }
                m_XControlAgent = null;
            }
		}
        public XControlManager GetXControlManager()
        {
            return m_XControlManager;
        }

        public XControl.Agent GetXControlAgent()
        {
			return m_XControlAgent;
        }

	}

}
