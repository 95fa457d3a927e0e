using std;
using System;

using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	/// <summary>
	/// Hwp 엔진의 최상위 Instance.
	/// </summary>	
	public class HwpEngineSiteCli : IDisposable
	{
        static HwpEngineSiteCli s_instance = null;
        /// <summary>
        /// Returns one shared instance for the whole process, created on the first call. The
        /// private constructor prevents other instances.
        /// </summary>
        static public HwpEngineSiteCli GetInstance()
        {
            if (s_instance == null) {
                s_instance = new HwpEngineSiteCli();
            }

            return s_instance;
        }

        private HwpEngineSiteCli()
        {
        }

        /// <summary>
        /// Reads an engine property into value; a property the engine does not hold leaves value
        /// as the caller set it.
        /// </summary>
        public unsafe void GetProperty(uint id, ref int value)
        {
            long v;
            if (HwpEngine.AppGetProperty(HwpEngine.GetApp(), id, out v))
                value = (int)v;
        }

        public unsafe void GetProperty(uint id, ref uint value)
        {
            long v;
            if (HwpEngine.AppGetProperty(HwpEngine.GetApp(), id, out v))
                value = (uint)v;
        }

        public unsafe void GetProperty(uint id, ref bool value)
        {
            long v;
            if (HwpEngine.AppGetProperty(HwpEngine.GetApp(), id, out v))
                value = v != 0;
        }

        public void GetProperty(int id, ref int value) { GetProperty((uint)id, ref value); }
        public void GetProperty(int id, ref uint value) { GetProperty((uint)id, ref value); }
        public void GetProperty(int id, ref bool value) { GetProperty((uint)id, ref value); }
        public void GetProperty(_VARIANTPROPID id, ref bool value) { GetProperty((uint)id, ref value); }
        public void GetProperty(HwpProp id, ref int value) { GetProperty((uint)id, ref value); }

        public unsafe void SetProperty(uint id, int value)
        {
            HwpEngine.AppSetProperty(HwpEngine.GetApp(), id, value);
        }

        public unsafe void SetProperty(uint id, uint value)
        {
            HwpEngine.AppSetProperty(HwpEngine.GetApp(), id, value);
        }

        public void SetProperty(uint id, bool value) { SetProperty(id, value ? 1 : 0); }
        public void SetProperty(int id, int value) { SetProperty((uint)id, value); }
        public void SetProperty(int id, uint value) { SetProperty((uint)id, value); }
        public void SetProperty(int id, bool value) { SetProperty((uint)id, value ? 1 : 0); }

        /// <summary>
        /// The active view of the active frame, or null when no frame shows a document.
        /// </summary>
        public unsafe HwpViewProxy GetActiveView()
        {
            CHwpAppView* view = HwpEngine.ActiveAppView();
            if (view == null)
                return null;
            return new HwpViewProxy(HwpEngine.AppViewGetView(view), true);
        }

        /// <summary>
        /// Non-zero when the engine runs as the viewer.
        /// </summary>
        public unsafe int IsViewerMode()
        {
            return HwpEngine.App(HwpEngine.GetApp()).ViewerMode;
        }

        public unsafe int GetApplicationMode()
        {
            return HwpEngine.App(HwpEngine.GetApp()).ApplicationMode;
        }

        /// <summary>
        /// The window of the active frame's active view; zero without one.
        /// </summary>
        public unsafe IntPtr GetActiveFrameWindowHandle()
        {
            CHwpAppView* view = HwpEngine.ActiveAppView();
            return view == null ? IntPtr.Zero : HwpEngine.View(view).Window;
        }

        public unsafe void LoadState()
        {
            HwpEngine.AppLoadState(HwpEngine.GetApp());
        }

        public unsafe void SaveState()
        {
            HwpEngine.AppSaveState(HwpEngine.GetApp());
        }

        /// <summary>
        /// Tells the engine about an application event (the code is the engine's notify id).
        /// </summary>
        public unsafe void OnNotify(int code)
        {
            HwpEngine.App(HwpEngine.GetApp()).Notifications.Add(code);
        }

        ~HwpEngineSiteCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
