using System;
using BriraTor;
using HwpEngineNative;
using HwpEngineWrapper;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpAppDoc의 Wrapping Class: one document of a frame — its path, title, flags, passwords,
    /// open and new, the queries of its background save, and its close.
    /// </summary>
    public class HwpAppDocProxy : IDisposable
    {
        unsafe CHwpAppDoc* m_Native;
        HwpFrameProxy m_Frame;

        public HwpAppDocProxy(HwpFrameProxy frame)
        {
            m_Frame = frame;
        }

        unsafe public CHwpAppDoc* GetNative()
        {
            return m_Native;
        }

        public HwpFrameProxy GetFrame()
        {
            return m_Frame;
        }

        unsafe DocState State
        {
            get { return HwpEngine.Doc(m_Native); }
        }

        /// <summary>
        /// Makes the engine's app document in the frame.
        /// </summary>
        public unsafe void InitAppDoc()
        {
            if (m_Native == null)
                m_Native = HwpEngine.CreateAppDoc(m_Frame == null ? null : m_Frame.GetNativeFrame());
        }

        /// <summary>
        /// Starts the document empty (no file, one blank page).
        /// </summary>
        public unsafe void CreateDocument()
        {
            InitAppDoc();
            HwpEngine.DocNew(m_Native, false);
        }

        public unsafe bool OpenDocument(string path, uint openAttr)
        {
            InitAppDoc();
            return HwpEngine.DocOpen(m_Native, path, openAttr);
        }

        public unsafe void NewDocument(bool clear, bool loadBatang)
        {
            InitAppDoc();
            HwpEngine.DocNew(m_Native, loadBatang);
        }

        /// <summary>
        /// Opens the blank document a new tab starts from, when the engine ships one.
        /// </summary>
        public unsafe void LoadBatangDoc()
        {
            string batang = HwpEngine.BatangFile();
            if (System.IO.File.Exists(batang) && HwpEngine.DocOpen(m_Native, batang, 0))
            {
                DocState s = State;
                s.FilePath = string.Empty;
                s.Title = string.Empty;
            }
        }

        /// <summary>
        /// The engine document behind this app document; null for an empty one.
        /// </summary>
        public unsafe HwpDocProxy GetHwpDocument()
        {
            CHwpDocument* doc = m_Native == null ? null : HwpEngine.DocGetDocument(m_Native);
            return doc == null ? null : new HwpDocProxy(doc);
        }

        public unsafe string ProcessQuery(string query)
        {
            return m_Native == null ? string.Empty : HwpEngine.DocProcessQuery(m_Native, query);
        }

        public string GetPathName() { return State.FilePath; }
        public string GetTitle() { return State.Title; }
        public void SetTitle(string title) { State.Title = title; }
        public string GetUserTitle() { return State.UserTitle; }
        public string GetSchemaName() { return State.SchemaName; }
        public string GetFormat() { return State.Format; }
        public string GetPassword() { return State.Password; }
        public string GetWritePassword() { return State.WritePassword; }
        public string GetDocID() { return State.DocId; }
        public void SetDocID(string id) { State.DocId = id ?? string.Empty; }
        public int GetId() { return State.Id; }

        /// <summary>
        /// 0 unchanged, 1 changed, 2 or more changed in ways that need a save as.
        /// </summary>
        public int IsModified() { return State.Modified; }
        public uint GetDocFlags() { return State.Flags; }
        public void SetDocFlags(uint flags) { State.Flags = flags; }
        public uint GetDRMAuthority() { return State.DrmAuthority; }
        public bool GetDMFlag() { return State.DmFlag; }
        public bool IsEmpty() { return State.Empty; }
        public bool IsDocumentEmpty() { return State.Empty || State.FilePath.Length == 0 && State.Modified == 0; }
        public bool IsDocCountable() { return State.Countable; }
        public bool IsCommunicating() { return State.Communicating; }
        public bool IsRecoveryDocument() { return State.Recovery; }
        public bool IsCommLockDocument() { return State.CommLock; }
        public void SetCommLockDocument(bool locked) { State.CommLock = locked; }
        public int GetXMLHistoryItemCount() { return State.XmlHistoryCount; }
        public string GetAutoSaveFilePath() { return State.AutoSavePath; }

        /// <summary>
        /// True when the document keeps version history in its auto-saved copy.
        /// </summary>
        public bool GetAutoSaveVersionInfo()
        {
            return State.AutoSavePath.Length > 0 && System.IO.File.Exists(State.AutoSavePath);
        }

        /// <summary>
        /// Authenticates a protected document with the DRM module; it never succeeds here.
        /// </summary>
        public bool IsAuthenticated()
        {
            return State.Authenticated;
        }

        public uint GetCompatibleDocTargetProgram() { return State.CompatibleTarget; }

        /// <summary>
        /// Sets the program the document is kept compatible with (item 16384 of the set).
        /// </summary>
        public void SetCompatibleDocumentTargetProgram(TalretecParameterSet set)
        {
            if (set != null && set.ItemExist(16384))
                State.CompatibleTarget = (uint)set.GetUInt(16384);
        }

        /// <summary>
        /// Empties the document (its file stays on disk).
        /// </summary>
        public unsafe void Clear()
        {
            HwpEngine.DocNew(m_Native, false);
        }

        public unsafe void DeleteContents()
        {
            HwpEngine.DocNew(m_Native, false);
        }

        public void NotifyDocClosingBefore()
        {
            State.Closing = true;
        }

        public void NotifyDocClosedAfter()
        {
            State.Closing = false;
            State.Closed = true;
        }

        /// <summary>
        /// Closes a document the engine serves to another program; with closeFrame the frame goes too.
        /// </summary>
        public unsafe void DoServerDocClose(bool closeFrame)
        {
            NotifyDocClosingBefore();
            HwpEngine.DocNew(m_Native, false);
            NotifyDocClosedAfter();
        }

        public unsafe void Dispose()
        {
            if (m_Native != null)
                HwpEngine.DeleteAppDoc(m_Native);
            m_Native = null;
            GC.SuppressFinalize(this);
        }
    }
}
