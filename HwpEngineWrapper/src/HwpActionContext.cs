/*
 * Wraps a native action context that the engine makes for one action id, hands its pointer to
 * callers, and frees it once on dispose or finalization.
 */
using System;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpActionContext의 Wrapping Class: the action id and the view an action runs on.
    /// </summary>
    public class HwpActionContext : IDisposable
    {
        unsafe CHwpActionContext* m_Native;

        public unsafe HwpActionContext(int actionId)
        {
            m_Native = HwpEngine.CreateActionContext(actionId);
        }

        unsafe public CHwpActionContext* GetNative()
        {
            return m_Native;
        }

        ~HwpActionContext()
        {
            Dispose(false);
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_Native != null)
                HwpEngineNative.NativeHeap.Delete(m_Native);
            // Nulling after the delete makes a second Dispose, or the later finalizer, skip the
            // free.
            m_Native = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
