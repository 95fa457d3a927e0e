/*
 * Owns the native tab button at the ruler's corner. Create makes it under a parent window and
 * returns its window handle, and HwpRulerCli.Create passes GetNative on to the engine. Dispose
 * frees the button, and a second call does nothing.
 */
using System;
using HwpEngineNative;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpRulerTabButton의 Wrapping Class: the button at the ruler's corner.
    /// </summary>
    public class HwpRulerTabButtonCli : IDisposable
    {
        unsafe CHwpRulerTabButton* m_Native;

        public HwpRulerTabButtonCli()
        {
        }

        unsafe public CHwpRulerTabButton* GetNative()
        {
            return m_Native;
        }

        public unsafe IntPtr Create(IntPtr parent)
        {
            m_Native = HwpEngine.CreateRulerTabButton(parent);
            // The window handle is read through the engine's ruler state for this pointer.
            return HwpEngine.Ruler(m_Native).Window;
        }

        public unsafe void OnResized(int width, int height)
        {
            // Resizes before Create find no native button and are ignored.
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
