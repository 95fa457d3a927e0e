using System;
using HwpEngineNative;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpFrameCompMgr의 Wrapping Class: the compare of two documents in a frame, reporting to
    /// the app's compare manager (its site).
    /// </summary>
    public class HwpFrameCompMgrCli : IDisposable
    {
        unsafe CHwpFrameCompMgr* m_Native;
        IHwpFrameCompMgrSiteCli m_Site;

        public unsafe HwpFrameCompMgrCli(IHwpFrameCompMgrSiteCli site)
        {
            m_Site = site;
            m_Native = HwpEngine.CreateCompMgr(site);
        }

        unsafe CompMgrState State
        {
            get { return HwpEngine.CompMgr(m_Native); }
        }

        /// <summary>
        /// Starts the compare in frame: split shows the documents side by side, else the merged one.
        /// </summary>
        public void Create(HwpFrameProxy frame, bool splitView)
        {
            State.Frame = frame == null ? IntPtr.Zero : frame.GetNativeFrameHandle();
            State.SplitView = splitView;
            if (m_Site != null)
            {
                m_Site.OnSetViewStyle(splitView);
                m_Site.OnSetActiveView(!splitView);
            }
        }

        /// <summary>
        /// Keeps the temporary copy the compare works on; its name gives the compared files.
        /// </summary>
        public void SetTempFilePath(string path)
        {
            CompMgrState state = State;
            state.TempFilePath = path ?? string.Empty;
            state.OrgTitle = System.IO.Path.GetFileName(state.TempFilePath);
        }

        public void DeleteTempFile()
        {
            string path = State.TempFilePath;
            if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                System.IO.File.Delete(path);
            State.TempFilePath = string.Empty;
        }

        public string GetOrgTitle() { return State.OrgTitle; }
        public string GetSrcFileName() { return State.SrcFileName; }
        public string GetTgtFileName() { return State.TgtFileName; }

        /// <summary>
        /// Names the compared files (source and target).
        /// </summary>
        public void SetFileNames(string source, string target)
        {
            State.SrcFileName = source ?? string.Empty;
            State.TgtFileName = target ?? string.Empty;
        }

        public unsafe void Dispose()
        {
            if (m_Native != null)
                NativeHeap.Delete(m_Native);
            m_Native = null;
            m_Site = null;
            GC.SuppressFinalize(this);
        }
    }
}
