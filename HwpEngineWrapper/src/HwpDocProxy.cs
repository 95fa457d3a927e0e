using System;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpDocument의 Wrapping Class: the engine document behind an app document.
    /// </summary>
    public class HwpDocProxy : IDisposable
    {
        unsafe CHwpDocument* m_Native;

        public unsafe HwpDocProxy(CHwpDocument* native)
        {
            m_Native = native;
        }

        unsafe public CHwpDocument* GetNative()
        {
            return m_Native;
        }

        /// <summary>
        /// The view container that makes extra views of the document.
        /// </summary>
        public unsafe HwpViewConProxy GetViewCon()
        {
            return m_Native == null ? null : new HwpViewConProxy(HwpEngine.DocGetViewCon(m_Native));
        }

        public unsafe void Dispose()
        {
            if (m_Native != null)
                HwpEngine.OperatorDelete(m_Native, sizeof(CHwpDocument));
            m_Native = null;
            GC.SuppressFinalize(this);
        }
    }
}
