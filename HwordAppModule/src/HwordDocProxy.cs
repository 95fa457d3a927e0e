using System;
using BriraTor;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// A document of the engine: its paths, title, modes, DRM rights, print option, statistics and
    /// the frames that show it.
    /// </summary>
    public class HwordDocProxy : IDisposable
    {
        unsafe CHwordDoc* m_Native;

        internal unsafe HwordDocProxy(CHwordDoc* native)
        {
            m_Native = native;
        }

        unsafe public CHwordDoc* GetNativeDoc()
        {
            return m_Native;
        }

        private unsafe DocState State
        {
            get { return HwordEngineApi.DocGet(m_Native); }
        }

        public unsafe bool Open(HwordFrameProxy frame, string filePath, string password, int openAttr, int codePage)
        {
            return HwordEngineApi.DocOpen(m_Native, frame.GetNativeFrame(), filePath, password, openAttr, codePage);
        }

        public unsafe void AddFrame(HwordFrameProxy frame)
        {
            HwordEngineApi.DocAddFrame(m_Native, frame.GetNativeFrame());
        }

        public unsafe void RemoveFrame(HwordFrameProxy frame)
        {
            HwordEngineApi.DocRemoveFrame(m_Native, frame.GetNativeFrame());
        }

        public string GetFilePath() { return State.FilePath; }
        public string GetLocalFilePath() { return State.LocalFilePath; }
        public void SetFilePath(string path) { State.FilePath = path; }
        public void SetLocalFilePath(string path) { State.LocalFilePath = path; }
        public void SetIsLocalPath(bool isLocal) { State.IsLocalPath = isLocal; }
        public string GetTitle() { return State.Title; }
        public void SetTitle(string title) { State.Title = title; }
        public bool GetReadOnlyMode() { return State.ReadOnlyMode; }
        public void SetReadOnlyMode(bool readOnly) { State.ReadOnlyMode = readOnly; }
        public bool GetReadOnlyFile() { return State.ReadOnlyFile; }
        public int GetDRMAuthority() { return (int)State.DrmAuthority; }
        public void SetDRMAuthority(uint authority) { State.DrmAuthority = authority; }
        public uint GetDocumentType() { return State.DocumentType; }
        public uint GetDocStatus() { return State.Status; }
        public uint GetDocLastError() { return (uint)State.LastError; }
        public int GetPrintOption() { return State.PrintOption; }
        public void SetPrintOption(int option) { State.PrintOption = option; }
        public int GetTotalPage() { return State.TotalPage; }

        /// <summary>
        /// Sets the document's password; kind 1 is the read password.
        /// </summary>
        public void Password(string password, int kind)
        {
            if (kind == 1)
                State.Password = password;
        }

        /// <summary>
        /// The words of the whole document (total) or of its pages up to and including the caret's.
        /// </summary>
        public unsafe int GetWordCount(bool total)
        {
            return HwordEngineApi.DocCountWords(m_Native, total);
        }

        /// <summary>
        /// The document's statistics as a copy of set with the counts filled in as strings: pages
        /// (520), paragraphs (530), lines (529), characters with spaces (528) and size in bytes
        /// (522).
        /// </summary>
        public unsafe TalretecParameterSet GetStatisticInfo(TalretecParameterSet set)
        {
            TalretecParameterSet result = new TalretecParameterSet(set.GetSetID());
            result.Merge(set);
            int[] stats = HwordEngineApi.DocGetStatistics(m_Native);
            int[] items = { 520, 530, 529, 528, 522 };
            for (int i = 0; i < items.Length; i++)
                result.SetString(items[i], stats[i].ToString());
            return result;
        }

        /// <summary>
        /// The words selected in the frame's active view; a selection is counted whole whether or
        /// not the whole document's statistics are shown.
        /// </summary>
        public int GetSelectedWordCount(HwordFrameProxy frame, bool total)
        {
            HwordViewProxy view = frame == null ? null : frame.GetActiveView();
            return view == null ? 0 : HwordEngineApi.CountWords(view.GetMarker().GetSelectedText());
        }

        internal unsafe void Release()
        {
            HwordEngineApi.DocDelete(m_Native);
            m_Native = null;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
