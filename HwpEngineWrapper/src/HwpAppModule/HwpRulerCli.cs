using System;
using HwpEngineNative;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpRuler의 Wrapping Class: the horizontal or vertical ruler window of a view.
    /// </summary>
    public class HwpRulerCli : IDisposable
    {
        unsafe CHwpRuler* m_Native;

        public HwpRulerCli()
        {
        }

        public unsafe IntPtr GetNativeHandle()
        {
            return (IntPtr)m_Native;
        }

        /// <summary>
        /// Creates the ruler's window under parent; a horizontal ruler takes the tab button that
        /// chooses the kind of tab it inserts.
        /// </summary>
        public unsafe IntPtr Create(IntPtr parent, bool isVert, HwpRulerTabButtonCli tabButton)
        {
            m_Native = HwpEngine.CreateRuler(parent, isVert, tabButton == null ? null : tabButton.GetNative());
            return HwpEngine.Ruler(m_Native).Window;
        }

        internal unsafe void SetView(IntPtr view)
        {
            if (m_Native != null)
                HwpEngine.Ruler(m_Native).View = view;
        }

        /// <summary>
        /// A command of the ruler's menu (the kind of tab to insert, remove all, the dialogs).
        /// </summary>
        public unsafe void OnCommand(uint command)
        {
            if (m_Native != null)
                HwpEngine.Ruler(m_Native).LastCommand = command;
        }

        public unsafe void SetVisible(bool visible)
        {
            if (m_Native != null)
                HwpEngine.Ruler(m_Native).Visible = visible;
        }

        public unsafe void OnResized(int width, int height)
        {
            if (m_Native == null)
                return;
            RulerState state = HwpEngine.Ruler(m_Native);
            state.Width = width;
            state.Height = height;
        }

        public unsafe void Dispose()
        {
            if (m_Native != null)
                NativeHeap.Delete(m_Native);
            m_Native = null;
            GC.SuppressFinalize(this);
        }
    }
}
