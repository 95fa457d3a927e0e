/*
 * Holds a script-manager pointer passed to the constructor. Both Dispose paths only set it to null
 * without calling into it, so the object it points to stays with whoever supplied it; nothing here
 * reads the pointer.
 */
using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
    public class HwpScriptManagerCli : IDisposable
    {
        private unsafe IHwpScriptManager* m_pScriptManager;

        public unsafe HwpScriptManagerCli(IHwpScriptManager *pScriptManager)
        {
            m_pScriptManager = pScriptManager;
        }

        ~HwpScriptManagerCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                m_pScriptManager = null;
            }
            else
            {
                m_pScriptManager = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
