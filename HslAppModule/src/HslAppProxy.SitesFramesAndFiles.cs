using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AlbeNia;
using BrineVo;

namespace HslAppModule
{
    /// <summary>
    /// The app proxy's sites, start and exit, frame management, shell printing and exporting,
    /// cloud-protocol paths and the external add-in and clipboard hand-over.
    /// </summary>
    public partial class HslAppProxy
    {
        /// <summary>The app site: a native site object with the managed app's cell at +4.</summary>
        public unsafe void SetSite(IHslAppSiteCli site)
        {
            if (m_Site != null)
            {
                SiteCell.Free(ref m_Site->site);
                Module1.delete((void*)m_Site, 8u);
                m_Site = null;
            }
            if (site == null || m_Native == null)
                return;

            m_Site = (HslAppSiteProxy*)Module1.@new(8u);
            m_Site->site = SiteCell.Alloc(site);
            Module1.SetAppSite(m_Native, (IHslAppSite*)m_Site);
            // The site's entry point the native app calls for a frame, as its interface slot.
            Module1.SetAppSiteEntries(m_Native, (delegate*<HslAppSiteProxy*, bool, bool, IHslFrame*>)&Module1.CreateHslFrame);
        }

        /// <summary>The property site: a native site object with the managed settings' cell at +4.</summary>
        public unsafe void SetAppPropertySite(IHslAppPropertySiteCli site)
        {
            m_AppPropertySite = site;
            if (m_NativeAppPropertySite != null)
            {
                SiteCell.Free(ref m_NativeAppPropertySite->site);
                Module1.delete((void*)m_NativeAppPropertySite, 12u);
                m_NativeAppPropertySite = null;
            }
            if (site == null || m_Native == null)
                return;

            m_NativeAppPropertySite = (HslAppPropertySiteProxy*)Module1.@new(12u);
            m_NativeAppPropertySite->site = SiteCell.Alloc(site);
            Module1.SetAppPropertySite(m_Native, (void*)m_NativeAppPropertySite);
        }

        /// <summary>Completes the start after InitInstance; false when the app was not initialized.</summary>
        public unsafe bool PostInitInstance()
        {
            if (m_Native == null)
                return false;

            return Module1.PostInitInstance(m_Native);
        }

        /// <summary>
        /// Ends the app: the native app drops its frames and sites. The site proxies are freed.
        /// </summary>
        public unsafe void ExitInstance()
        {
            if (m_Native != null)
                Module1.ExitInstance(m_Native);
            SetSite(null);
            SetAppPropertySite(null);
            m_IsInit = false;
        }

        /// <summary>Lets the native app translate a keyboard message (its accelerators) first.</summary>
        public unsafe bool PreTranslateMessage(System.Windows.Interop.MSG msg)
        {
            if (m_Native == null)
                return false;

            return Module1.PreTranslateMessage(m_Native, (HWND__*)msg.hwnd.ToPointer(), (uint)msg.message, (uint)msg.wParam.ToInt64(), (int)msg.lParam.ToInt64());
        }

        /// <summary>The index of the frame holding the document at the path; -1 when none does.</summary>
        public unsafe int FindDocumentOpened(string filePath)
        {
            if (m_Native == null || filePath == null)
                return -1;

            fixed (char* path = filePath)
            {
                return Module1.FindDocumentOpened(m_Native, (ushort*)path);
            }
        }

        public unsafe void RegisterDRMModule()
        {
            if (m_Native != null)
                Module1.RegisterDRMModule(m_Native);
        }

        /// <summary>The thumbnail bitmap of a theme file; IntPtr.Zero when none is made.</summary>
        public unsafe IntPtr GetThemeThumbnail(string filePath)
        {
            if (m_Native == null || filePath == null)
                return IntPtr.Zero;

            fixed (char* path = filePath)
            {
                return new IntPtr(Module1.GetThemeThumbnail(m_Native, (ushort*)path));
            }
        }

        public unsafe string GetUserDesignFolderPath()
        {
            if (m_Native == null)
                return null;

            return MarshalUtil.ToNetString(Module1.GetUserDesignFolderPath(m_Native));
        }

        public unsafe bool IsNetfficeProtocol(string filePath)
        {
            if (filePath == null)
                return false;

            fixed (char* path = filePath)
            {
                return Module1.IsNetfficeProtocol((ushort*)path);
            }
        }

        /// <summary>
        /// Converts a cloud-office protocol path to its URL; returns 1 on success (the URL is put
        /// in url), 2 when the account does not match, 3 when the user cancelled and 4 on failure.
        /// </summary>
        public unsafe int ConvertNetfficeProtocolToUrl(string filePath, ref string url)
        {
            if (filePath == null)
                return 4;

            CTalretecStringW result = default(CTalretecStringW);
            int code;
            fixed (char* path = filePath)
            {
                code = Module1.ConvertNetfficeProtocolToUrl((ushort*)path, &result);
            }
            if (code == 1)
                url = MarshalUtil.ToNetString(&result);
            CTalretecStringW.Release(&result);
            return code;
        }

        /// <summary>The save-as filter index the app starts with.</summary>
        public unsafe int InitSaveFilterIndex()
        {
            if (m_Native == null)
                return 0;

            return Module1.InitSaveFilterIndex(m_Native);
        }

        /// <summary>Prints the file on the named printer without showing it (shell print).</summary>
        public unsafe bool PrintFile(string filePath, string printerName, int option, int count, int colorType)
        {
            if (m_Native == null || filePath == null)
                return false;

            fixed (char* path = filePath, printer = printerName)
            {
                return Module1.PrintFile(m_Native, (ushort*)path, (ushort*)printer, option, count, colorType);
            }
        }

        /// <summary>The export and import calls return 0 on success and an error code otherwise.</summary>
        public unsafe int ExportJsonDocument(string docFilePath, string jsonFilePath, string docID, bool isDB, bool isCollection)
        {
            if (m_Native == null)
                return -1;

            fixed (char* doc = docFilePath, json = jsonFilePath, id = docID)
            {
                return Module1.ExportJsonDocument(m_Native, (ushort*)doc, (ushort*)json, (ushort*)id, isDB, isCollection);
            }
        }

        public unsafe int ImportJsonDocument(string sourceFilePath, string targetFilePath, string jsonFilePath, string docID, bool isDB, bool isCollection)
        {
            if (m_Native == null)
                return -1;

            fixed (char* source = sourceFilePath, target = targetFilePath, json = jsonFilePath, id = docID)
            {
                return Module1.ImportJsonDocument(m_Native, (ushort*)source, (ushort*)target, (ushort*)json, (ushort*)id, isDB, isCollection);
            }
        }

        public unsafe int ExportHtml(string sourceFile, string targetPath)
        {
            return Export(0, sourceFile, targetPath, null, 0f, 0, 0);
        }

        public unsafe int ExportImage(string sourceFile, string targetPath, string type, float dpi, int width, int height)
        {
            return Export(1, sourceFile, targetPath, type, dpi, width, height);
        }

        public unsafe int ExportText(string sourceFile, string targetPath)
        {
            return Export(2, sourceFile, targetPath, null, 0f, 0, 0);
        }

        public unsafe int ExportPdf(string sourceFile, string targetPath)
        {
            return Export(3, sourceFile, targetPath, null, 0f, 0, 0);
        }

        private unsafe int Export(int kind, string sourceFile, string targetPath, string type, float dpi, int width, int height)
        {
            if (m_Native == null)
                return -1;

            fixed (char* source = sourceFile, target = targetPath, imageType = type)
            {
                return Module1.ExportDocument(m_Native, kind, (ushort*)source, (ushort*)target, (ushort*)imageType, dpi, width, height);
            }
        }

        /// <summary>
        /// Starts a new document: as the native app does, it asks its site for a frame with a new
        /// document (CreateHslFrame with isNewDoc), which makes or reuses the managed frame.
        /// </summary>
        public unsafe bool NewDocument(bool isShowFrame)
        {
            if (m_Native == null || m_Site == null)
                return false;

            IHslFrame* frame = Module1.CreateHslFrame(m_Site, isShowFrame, true);
            return frame != null;
        }

        /// <summary>
        /// Closes the frame's document; false when the frame refuses to close (closeMode and
        /// saveMode are the native close options).
        /// </summary>
        public unsafe bool CloseDocument(HslFrameProxy frame, int closeMode, int saveMode)
        {
            if (m_Native == null || frame == null || frame.GetNativeFrame() == null)
                return false;

            return Module1.CloseDocument(m_Native, frame.GetNativeFrame(), closeMode, saveMode);
        }

        public unsafe void SetActiveFrame(HslFrameProxy frame, bool isActive)
        {
            if (m_Native == null || frame == null)
                return;

            Module1.SetActiveFrame(m_Native, frame.GetNativeFrame(), isActive);
        }

        /// <summary>Hands the data an external add-in sent to the frame's document.</summary>
        public unsafe void SendExternalAddinData(int addinType, HslFrameProxy frame, bool isSuccess, string data)
        {
            if (m_Native == null || frame == null || frame.GetNativeFrame() == null)
                return;

            fixed (char* text = data)
            {
                Module1.SendExternalAddinData(m_Native, (HslExternalAddinType)addinType, frame.GetNativeFrame(), isSuccess, (ushort*)text);
            }
        }

        /// <summary>
        /// Registers the office clipboard list as a clipboard site: a native site object with the
        /// list's cell at +4, kept in m_ClipboardSites until it is unregistered.
        /// </summary>
        public unsafe void RegisterClipboardSite(object clipboard)
        {
            if (clipboard == null || m_ClipboardSiteObjects.ContainsKey(clipboard))
                return;

            int* site = (int*)Module1.@new(8u);
            site[1] = SiteCell.Alloc(clipboard);
            m_ClipboardSiteObjects[clipboard] = new IntPtr(site);
            if (m_Native != null)
                Module1.RegisterClipboardSite(m_Native, m_ClipboardSites, (IClipboardSite*)site);
        }

        public unsafe void UnregisterClipboardSite(object clipboard)
        {
            IntPtr site;
            if (clipboard == null || !m_ClipboardSiteObjects.TryGetValue(clipboard, out site))
                return;

            m_ClipboardSiteObjects.Remove(clipboard);
            if (m_Native != null)
                Module1.UnregisterClipboardSite(m_Native, m_ClipboardSites, (IClipboardSite*)site.ToPointer());
            SiteCell.Free(ref ((int*)site.ToPointer())[1]);
            Module1.delete(site.ToPointer(), 8u);
        }

        private readonly Dictionary<object, IntPtr> m_ClipboardSiteObjects = new Dictionary<object, IntPtr>();
    }
}
