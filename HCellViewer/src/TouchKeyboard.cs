/*
 * Declares COM interop types for the system touch keyboard input pane, plus a handler that
 * switches the IME input language while the pane is shown. Showing saves the current language once
 * and switches to a fixed system value. Hiding puts the saved language back, so the two calls are
 * expected to alternate, with Showing first.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using BrineVo;

namespace Hcl
{
    public class TouchKeyboard
    {
        /// <summary>
        /// The system's touch keyboard pane (the FrameworkInputPane COM class); cast to
        /// IFrameworkInputPane to advise a window of it.
        /// </summary>
        [ComImport]
        [Guid("D5120AA3-46BA-44C5-822D-CA8092C1FC72")]
        public class FrameworkInputPane
        {
        }

        /// <summary>
        /// IFrameworkInputPane
        /// </summary>
        [ComImport]
        [SuppressUnmanagedCodeSecurity]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("5752238B-24F0-495A-82F1-2FD593056796")]

        public interface IFrameworkInputPane
        {
            /// <summary>
            /// PreserveSig makes each of these methods return the raw HRESULT as an int instead of
            /// throwing on failure, so callers must check the returned value.
            /// </summary>
            [MethodImplAttribute(MethodImplOptions.PreserveSig)]
            int Advise([In, MarshalAs(UnmanagedType.IUnknown)] object pWindow, [In, MarshalAs(UnmanagedType.IUnknown)] object pHandler, out int pdwCookie);

            [MethodImplAttribute(MethodImplOptions.PreserveSig)]
            int AdviseWithHWND(IntPtr hwnd, [In, MarshalAs(UnmanagedType.IUnknown)] object pHandler, out int pdwCookie);

            [MethodImplAttribute(MethodImplOptions.PreserveSig)]
            int Unadvise(int pdwCookie);

            [MethodImplAttribute(MethodImplOptions.PreserveSig)]
            int Location(out Rectangle prcInputPaneScreenLocation);
        }


        /// <summary>
        /// IFrameworkInputPane handler interface
        /// </summary>
        [ComImport]
        [SuppressUnmanagedCodeSecurity]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("226c537b-1e76-4d9e-a760-33db29922f18")]
        public interface IFrameworkInputPaneHandler
        {
            [MethodImplAttribute(MethodImplOptions.PreserveSig)]
            int Showing(ref Rectangle prcInputPaneScreenLocation, bool fEnsureFocusedElementInView);

            [MethodImplAttribute(MethodImplOptions.PreserveSig)]
            int Hiding(bool fEnsureFocusedElementInView);
        }

        /// <summary>
        /// An instance can be passed as pHandler to Advise or AdviseWithHWND, so that the pane
        /// calls Showing and Hiding on it.
        /// </summary>
        public class FrameworkInputPaneHandler : IFrameworkInputPaneHandler
        {
            public FrameworkInputPaneHandler()
            {
            }

            private Int32 curLangid;
            private Boolean show = false;

            public virtual int Showing(ref Rectangle prcInputPaneScreenLocation, bool fEnsureFocusedElementInView)
            {
                // When Showing is called again with no Hiding in between, the first saved language
                // is kept, since a later read would return the system value already set.
                if (show == false)
                {
                    curLangid = ImmUtil.GetHimLang();
                }

                ImmUtil.SetHimLang(HIMLANG_SYSTEM);
                show = true;
                return 0;   //S_OK;
            }


            public virtual int Hiding(bool fEnsureFocusedElementInView)
            {
                // If Hiding comes before any Showing, curLangid is still 0 and that value is what
                // gets set.
                ImmUtil.SetHimLang(curLangid);  // restore me
                show = false;
                return 0; //S_OK;
            }

            /// <summary>
            /// The language applied while the pane is showing.
            /// </summary>
            private const Int32 HIMLANG_SYSTEM = 0x0800;
        }
    }
}
