using System;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpViewCon의 Wrapping Class: makes extra views of a document.
    /// </summary>
    public class HwpViewConProxy
    {
        unsafe CHwpViewCon* m_Native;

        public unsafe HwpViewConProxy(CHwpViewCon* native)
        {
            m_Native = native;
        }

        /// <summary>
        /// Creates a view of the document under parent; null when the engine cannot.
        /// </summary>
        public unsafe HwpViewProxy CreateViewExtra(IntPtr parent, int kind)
        {
            CHwpView* view = HwpEngine.ViewConCreateView(m_Native, parent, kind);
            return view == null ? null : new HwpViewProxy(view, false);
        }
    }
}
