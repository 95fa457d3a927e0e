using System;

namespace HslAppModule
{
    public partial class HslAppViewProxy
    {
        public unsafe HslAppViewProxy(HslFrameProxy frame)
        {
            m_Frame = frame;
            m_Native = null;
            m_View = null;
        }

        /// <summary>
        /// Creates the native window of the view under the parent window and returns its handle;
        /// IntPtr.Zero when the window is not created.
        /// </summary>
        public unsafe IntPtr Create(HslViewProxy viewProxy, IntPtr parentHandle)
        {
            if (viewProxy == null || viewProxy.GetNativeView() == null)
                return IntPtr.Zero;

            if (m_Native == null)
                m_Native = Module1.CreateNativeFrameAppView();
            m_View = (IHslViewUI*)viewProxy.GetNativeView();
            tagRECT rect = new tagRECT();
            if (!Module1.CreateFrameAppView((FrameAppView*)m_Native, (HWND__*)parentHandle.ToPointer(), (HslViewStyle)Module1.GetViewStyle(viewProxy.GetNativeView()), &rect, viewProxy.GetNativeView()))
                return IntPtr.Zero;

            return new IntPtr(Module1.GetFrameAppViewWindow(m_Native));
        }

        /// <summary>Destroys the native window of the view; the view itself stays with its proxy.</summary>
        public unsafe void Destroy()
        {
            if (m_Native != null)
                Module1.DestroyFrameAppViewWindow(m_Native);
            m_View = null;
        }

        /// <summary>The OLE view interface of the native app view (for embedded objects).</summary>
        public unsafe IntPtr GetTalretecOleView()
        {
            if (m_Native == null)
                return IntPtr.Zero;

            return new IntPtr(Module1.GetTalretecOleView(m_Native));
        }

        private unsafe void FreeUnManageResource()
        {
            if (m_Native != null)
            {
                Module1.DestroyFrameAppViewWindow(m_Native);
                Delete.Call((byte*)m_Native);
                m_Native = null;
            }
            m_View = null;
        }
    }
}
