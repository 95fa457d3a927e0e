// Stand-in for the frame and document entry points of the native presentation engine
// (HslEngine) behind HslAppModule.HslFrameProxy. A frame keeps its document in plain state
// (FrameState): path, title, flags, passwords and slides. A file is read as the listing
// SaveDocument writes, one slide a line with the line as its title; a file starting with "DRM\0"
// is under DRM and is refused at open. Selection, transition and animation queries answer
// what was last set on the frame (nothing by default). Trial and cloud-subscription checks
// refuse: the trial is over and the subscription expired.
using System;
using System.Collections.Generic;
using System.IO;
using TalretecOfficeUtil;

namespace HslEngine
{
    public unsafe partial class HslNatives
    {
        static T F<T>(CHslBaseFrame* p, Func<FrameState, T> get, T fallback)
        {
            FrameState f = Frame(p);
            return f == null ? fallback : get(f);
        }

        static bool IsScheme(string url, params string[] prefixes)
        {
            if (string.IsNullOrEmpty(url)) return false;
            foreach (string prefix in prefixes)
                if (url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && url.Length > prefix.Length) return true;
            return false;
        }

        /// <summary>A slide's title; an untitled slide is named by its number when asked to.</summary>
        static string SlideTitle(FrameState f, int pageIndex, bool isForceUseTitle)
        {
            PageState page = f.Page(pageIndex);
            if (page == null) return null;
            if (page.Title.Length > 0 || !isForceUseTitle) return page.Title;
            return (pageIndex + 1).ToString();
        }

        /// <summary>Error codes of OpenDocument and SaveDocument: 0 is success.</summary>
        public const int ErrorNone = 0, ErrorNoFrame = -1, ErrorFileNotFound = 2, ErrorPassword = 3, ErrorWrite = 4, ErrorDrm = 5;

        /// <summary>
        /// The slide titles of a file, one slide a line (a last empty line ends the listing); null
        /// when it cannot be read or is under DRM (isDrm).
        /// </summary>
        public static List<string> ReadSlideTitles(string path, out bool isDrm)
        {
            isDrm = false;
            byte[] data;
            try { data = File.ReadAllBytes(path); }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
            isDrm = DocumentDrm.IsProtected(data);
            if (isDrm) return null;
            List<string> titles = new List<string>(new StreamReader(new MemoryStream(data), true).ReadToEnd().Replace("\r\n", "\n").Split('\n'));
            if (titles[titles.Count - 1].Length == 0) titles.RemoveAt(titles.Count - 1);
            return titles;
        }

        /// <summary>
        /// Attaches the file to the frame with its slides, path, title and read-only state; a
        /// document saved with a read password opens only with that password. A file under DRM is
        /// refused (ErrorDrm) before the frame or the recent list is touched.
        /// </summary>
        public static int OpenDocument(FrameState f, string path, string password, bool isRecover, bool isReadOnly, bool isShowOnly)
        {
            if (f == null) return ErrorNoFrame;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return ErrorFileNotFound;
            string stored = s_ReadPasswords.TryGetValue(Path.GetFullPath(path), out string p) ? p : null;
            if (stored != null && stored != password) return ErrorPassword;
            List<string> titles = ReadSlideTitles(path, out bool isDrm);
            if (isDrm) return ErrorDrm;
            if (titles == null) return ErrorFileNotFound;
            f.Pages.Clear();
            f.Sections.Clear();
            foreach (string title in titles) f.Pages.Add(new PageState { Title = title });
            f.Path = path;
            f.Title = Path.GetFileName(path);
            f.Attached = true;
            f.Modified = false;
            f.FileTypeModified = false;
            f.ReadOnly = isReadOnly || isShowOnly || (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
            f.Encrypted = stored != null;
            f.ReadPassword = stored;
            f.WorkingPage = 0;
            OnDocumentAttached(f);
            AddRecentFile(f.Path);
            return ErrorNone;
        }

        /// <summary>
        /// Puts an opened file first in the app's recent list, through the office framework site
        /// the app handed over.
        /// </summary>
        static void AddRecentFile(string path)
        {
            FrameworkSite()?.AddRecentFile(path);
        }

        /// <summary>The read passwords of the documents saved with one, by full path.</summary>
        static readonly System.Collections.Generic.Dictionary<string, string> s_ReadPasswords =
            new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Writes the document to the path: the stand-in writes the slide titles, one a line, and
        /// remembers the read password the frame was given for that file.
        /// </summary>
        public static int SaveDocument(FrameState f, string path, bool isSaveAs, bool isResetPassword)
        {
            if (f == null) return ErrorNoFrame;
            if (string.IsNullOrEmpty(path)) path = f.Path;
            if (string.IsNullOrEmpty(path)) return ErrorWrite;
            try
            {
                using (StreamWriter writer = new StreamWriter(path, false))
                    foreach (PageState page in f.Pages) writer.WriteLine(page.Title);
            }
            catch (IOException) { return ErrorWrite; }
            catch (UnauthorizedAccessException) { return ErrorWrite; }
            if (isResetPassword) { f.ReadPassword = null; f.WritePassword = null; }
            string full = Path.GetFullPath(path);
            if (f.ReadPassword != null) s_ReadPasswords[full] = f.ReadPassword; else s_ReadPasswords.Remove(full);
            f.Encrypted = f.ReadPassword != null;
            f.Path = path;
            f.Title = Path.GetFileName(path);
            f.Modified = false;
            f.FileTypeModified = false;
            f.ReadOnly = false;
            return ErrorNone;
        }

        /// <summary>Copies the document's file beside it with a .bak extension.</summary>
        static void CreateBackupFile(FrameState f)
        {
            if (f == null || string.IsNullOrEmpty(f.Path) || !File.Exists(f.Path)) return;
            File.Copy(f.Path, Path.ChangeExtension(f.Path, ".bak"), true);
        }

        public static void DestroyHslFrame(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f == null) return;
            AppState app = App(s_App);
            if (app != null) { app.Frames.Remove((IntPtr)frame); if (app.ActiveFrame == (IntPtr)frame) app.ActiveFrame = IntPtr.Zero; }
            foreach (IntPtr owned in new[] { f.UIHelper, f.UIImageManager, f.LayoutManager, f.Presentator, f.ShowPreview, f.ShowControlManager, f.WorkspaceManager, f.Marker, f.RehearsalManager, f.ShowMarker })
                if (owned != IntPtr.Zero) NativeState.Free((void*)owned);
            NativeState.Detach(frame);
        }

        public static void SetFrameSite(CHslBaseFrame* p, IHslFrameSite* site) { FrameState f = Frame(p); if (f != null) f.Site = (IntPtr)site; }

        /// <summary>The frame site's entry points: InitLayout, SetActiveLayout, SetCaption and Destroy.</summary>
        public static void SetFrameSiteEntries(CHslBaseFrame* p, void* initLayout, void* setActiveLayout, void* setCaption, void* destroy)
        {
            FrameState f = Frame(p);
            if (f == null) return;
            f.InitLayoutEntry = (IntPtr)initLayout;
            f.SetActiveLayoutEntry = (IntPtr)setActiveLayout;
            f.SetCaptionEntry = (IntPtr)setCaption;
            f.DestroyEntry = (IntPtr)destroy;
        }

        /// <summary>The normal layout (slide view with thumbnails), eFrameLayoutNormal.</summary>
        public const int LayoutNormal = 1;

        /// <summary>
        /// Once a document is in the frame, the engine has its site build and activate the normal
        /// layout and shows the document's title as the caption.
        /// </summary>
        static void OnDocumentAttached(FrameState f)
        {
            if (f == null || f.Site == IntPtr.Zero) return;
            HslAppModule.HslFrameSiteProxy* site = (HslAppModule.HslFrameSiteProxy*)f.Site;
            if (f.InitLayoutEntry != IntPtr.Zero)
                ((delegate*<HslAppModule.HslFrameSiteProxy*, int, bool, bool>)f.InitLayoutEntry)(site, LayoutNormal, true);
            if (f.SetActiveLayoutEntry != IntPtr.Zero)
                ((delegate*<HslAppModule.HslFrameSiteProxy*, int, bool, void>)f.SetActiveLayoutEntry)(site, LayoutNormal, f.RTLView);
            if (f.SetCaptionEntry != IntPtr.Zero)
                ((delegate*<HslAppModule.HslFrameSiteProxy*, ushort*, void>)f.SetCaptionEntry)(site, Str(f.Title));
        }

        /// <summary>The frame's marker (its caret and selection); it knows its frame.</summary>
        public static IHslMarker* GetFrameMarker(CHslBaseFrame* p)
        {
            FrameState f = Frame(p);
            if (f == null) return null;
            if (f.Marker == IntPtr.Zero)
            {
                Values v = new Values();
                v.Set("Frame", (IntPtr)FrameOf(p));
                f.Marker = (IntPtr)NativeState.New<IHslMarker>(v);
            }
            return (IHslMarker*)f.Marker;
        }

        /// <summary>The show marker exists while a slide show runs.</summary>
        public static Show.IHslShowMarker* GetShowMarker(CHslBaseFrame* p)
        {
            FrameState f = Frame(p);
            if (f == null || f.ShowMode < 0) return null;
            if (f.ShowMarker == IntPtr.Zero)
            {
                Values v = new Values();
                v.Set("Frame", (IntPtr)FrameOf(p));
                f.ShowMarker = (IntPtr)NativeState.New<Show.IHslShowMarker>(v);
            }
            return (Show.IHslShowMarker*)f.ShowMarker;
        }

        public static IHslRehearsalManager* GetRehearsalManager(CHslBaseFrame* p)
        {
            FrameState f = Frame(p);
            return f == null ? null : NativeState.Owned<IHslRehearsalManager>(ref f.RehearsalManager, () => new Values());
        }

        public static CHslUserSoundList* GetUserSoundList(CHslBaseFrame* p)
        {
            FrameState f = Frame(p);
            if (f == null) return null;
            IntPtr list = f.Values.Get("UserSoundList", IntPtr.Zero);
            if (list == IntPtr.Zero) f.Values.Set("UserSoundList", list = (IntPtr)@new((uint)sizeof(CHslUserSoundList)));
            return (CHslUserSoundList*)list;
        }

        /// <summary>Puts the selected shapes' IDs into the array; the stand-in's frames select no shape.</summary>
        public static void GetSelectShapeIDs(CHslBaseFrame* p, CTalretecParameterArray* array)
        {
            FrameState f = Frame(p);
            if (f == null || array == null) return;
            int[] ids = f.Values.Get("SelectShapeIDs", new int[0]);
            for (int i = 0; i < ids.Length; i++) bcp(array, (uint)i, 0, ids[i]);
        }

        /// <summary>The pen colour of the show, as the set's item 0 (an RGB value).</summary>
        public static void GetShowPenColor(CHslBaseFrame* p, CTalretecParameterSet* set)
        {
            FrameState f = Frame(p);
            if (f == null || set == null) return;
            bcp(set, 0, 0, f.Values.Get("ShowPenColor", 0x0000FF));
        }

        public static int GetActiveViewStyle(CHslBaseFrame* p) => F(p, f => f.ActiveViewStyle, -1);
        public static bool CheckWebURL(CHslBaseFrame* p, ushort* url) => IsScheme(Text(url), "http://", "https://", "www.");
        public static bool IsMail(CHslBaseFrame* p, ushort* url) => IsScheme(Text(url), "mailto:");
        public static bool GetTransitionIsDelayed(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionIsDelayed", false) ?? false;
        public static bool GetTransitionIsMouseClick(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionIsMouseClick", false) ?? false;
        public static bool GetTransitionIsSoundRepeat(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionIsSoundRepeat", false) ?? false;
        public static bool InitializeVFSPath(CHslBaseFrame* p) => F(p, f => { f.Values.Set("VFSPath", System.IO.Path.GetTempPath()); return true; }, false);
        public static bool IsAnimationSpeedSupport(CHslBaseFrame* p) => Frame(p)?.Values.Get("IsAnimationSpeedSupport", false) ?? false;
        public static bool IsAttachDocument(CHslBaseFrame* p) => F(p, f => f.Attached, false);
        public static bool IsClosePathAnimationAddOn(CHslBaseFrame* p) => Frame(p)?.Values.Get("IsClosePathAnimationAddOn", false) ?? false;
        public static bool IsEncrypt(CHslBaseFrame* p) => F(p, f => f.Encrypted, false);
        public static bool IsFileTypeModified(CHslBaseFrame* p) => F(p, f => f.FileTypeModified, false);
        public static bool IsInk(CHslBaseFrame* p) => Frame(p)?.Values.Get("IsInk", false) ?? false;
        public static bool IsModifiedDocument(CHslBaseFrame* p) => F(p, f => f.Modified, false);
        public static bool IsOLEServerMode(CHslBaseFrame* p) => Frame(p)?.Values.Get("IsOLEServerMode", false) ?? false;
        public static bool IsReadOnlyFile(CHslBaseFrame* p) => F(p, f => f.ReadOnly, false);
        public static bool IsRTLView(CHslBaseFrame* p) => F(p, f => f.RTLView, false);
        public static bool IsSavePassword(CHslBaseFrame* p) => F(p, f => f.ReadPassword != null || f.WritePassword != null, false);
        public static bool IsSaveTempFolder(CHslBaseFrame* p) => F(p, f => f.Path.StartsWith(System.IO.Path.GetTempPath(), StringComparison.OrdinalIgnoreCase), false);
        public static bool IsSupportSplitScreen(CHslBaseFrame* p) => F(p, f => f.Attached && f.ShowMode < 0, false);
        public static bool IsValidActivePrinter(CHslBaseFrame* p) => Frame(p)?.Values.Get("IsValidActivePrinter", false) ?? false;
        public static bool IsValidSaveFile(CHslBaseFrame* p) => F(p, f => f.Attached && !f.ReadOnly && f.Pages.Count > 0, false);
        public static bool PreSaveDocument(CHslBaseFrame* p, ushort* filePath) => F(p, f => { f.Values.Set("SavingPath", Text(filePath)); return f.Attached; }, false);
        public static bool ProcessOleCmdMsg(CHslBaseFrame* p, int actionID) => Frame(p)?.Values.Get("ProcessOleCmdMsg" + ":" + actionID, false) ?? false;
        public static bool StopPreviewShow(CHslBaseFrame* p) => F(p, f => { bool running = f.ShowMode >= 0; f.ShowMode = -1; return running; }, false);
        public static bool GetPageShapeIdAt(CHslBaseFrame* p, int index, int* shapeID) => Frame(p)?.Values.Get("GetPageShapeIdAt" + ":" + index, false) ?? false;
        public static bool GetPageShapeIndexById(CHslBaseFrame* p, int shapeID, int* comboIndex) => Frame(p)?.Values.Get("GetPageShapeIndexById" + ":" + shapeID, false) ?? false;
        public static bool GetPageShapeNameAt(CHslBaseFrame* p, int index, CTalretecStringW* shapeName) => Frame(p)?.Values.Get("GetPageShapeNameAt" + ":" + index, false) ?? false;
        public static int ConvertAttToDir(CHslBaseFrame* p, int transitionID, int attributeID) => Frame(p)?.Values.Get("ConvertAttToDir" + ":" + transitionID + ":" + attributeID, -1) ?? -1;
        public static int ConvertDirToAtt(CHslBaseFrame* p, int transitionID, int direction) => Frame(p)?.Values.Get("ConvertDirToAtt" + ":" + transitionID + ":" + direction, -1) ?? -1;
        public static int GetActiveEditorViewID(CHslBaseFrame* p) => F(p, f => f.Values.Get("ActiveEditorViewID", -1), -1);
        public static int GetAttributeCount(CHslBaseFrame* p, int transitionID) => Frame(p)?.Values.Get("GetAttributeCount" + ":" + transitionID, 0) ?? 0;
        public static int GetAttributeID(CHslBaseFrame* p, int transitionID, int index) => Frame(p)?.Values.Get("GetAttributeID" + ":" + transitionID + ":" + index, -1) ?? -1;
        public static int GetAttributeType(CHslBaseFrame* p, int transitionID) => Frame(p)?.Values.Get("GetAttributeType" + ":" + transitionID, -1) ?? -1;
        public static int GetCustomShowsCount(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetCustomShowsCount", 0) ?? 0;
        public static int GetCustomShowsFirstIndex(CHslBaseFrame* p, int index) => Frame(p)?.Values.Get("GetCustomShowsFirstIndex" + ":" + index, -1) ?? -1;
        public static int GetLayoutIndexAtWorkingPage(CHslBaseFrame* p, int pageIndex) => F(p, f => f.Page(pageIndex)?.LayoutIndex ?? -1, -1);
        public static int GetPageShapeCount(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetPageShapeCount", 0) ?? 0;
        public static int GetSelectAnimationAddOnCount(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetSelectAnimationAddOnCount", 0) ?? 0;
        public static int GetSelectPageCount(CHslBaseFrame* p) => F(p, f => f.Pages.FindAll(page => page.Selected).Count, 0);
        public static int GetSelectShapeAnimationDelay(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetSelectShapeAnimationDelay", 0) ?? 0;
        public static int GetSelectShapeAnimationDuration(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetSelectShapeAnimationDuration", 0) ?? 0;
        public static int GetSelectShapeAnimationProperty(CHslBaseFrame* p, CTalretecParameterSet* set) => Frame(p)?.Values.Get("GetSelectShapeAnimationProperty", 0) ?? 0;
        public static int GetSelectShapeAnimationStartBy(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetSelectShapeAnimationStartBy", 0) ?? 0;
        public static int GetSelectShapeCount(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetSelectShapeCount", 0) ?? 0;
        public static int GetSlideLayoutCount(CHslBaseFrame* p, int masterIndex) => Frame(p)?.Values.Get("GetSlideLayoutCount" + ":" + masterIndex, 0) ?? 0;
        public static int GetSlideMasterCount(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetSlideMasterCount", 0) ?? 0;
        public static int GetSlidePageCount(CHslBaseFrame* p) => F(p, f => f.Pages.Count, 0);
        public static int GetTransitionDelayedTime(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionDelayedTime", 0) ?? 0;
        public static int GetTransitionDirection(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionDirection", -1) ?? -1;
        public static int GetTransitionDuration(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionDuration", 0) ?? 0;
        public static int GetTransitionID(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionID", -1) ?? -1;
        public static int GetTransitionSoundIndex(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetTransitionSoundIndex", -1) ?? -1;
        public static int OpenDocument(CHslBaseFrame* p, ushort* filePath, ushort* password, bool isRecover, bool isReadOnly, bool isShowOnly) => OpenDocument(Frame(p), Text(filePath), Text(password), isRecover, isReadOnly, isShowOnly);
        public static int SaveDocument(CHslBaseFrame* p, ushort* filePath, bool isSaveAs, bool isResetPassword) => SaveDocument(Frame(p), Text(filePath), isSaveAs, isResetPassword);
        public static ushort* GetCustomShowsName(CHslBaseFrame* p, int index) => null;
        public static ushort* GetDocumentPath(CHslBaseFrame* p) => Str(F(p, f => f.Path, null));
        public static ushort* GetDocumentTitle(CHslBaseFrame* p) => Str(F(p, f => f.Title, null));
        public static ushort* GetHptPathName(CHslBaseFrame* p) => Str(F(p, f => f.Values.Get("HptPath", f.Path), null));
        public static ushort* GetLayoutNameAtWorkingPage(CHslBaseFrame* p) => Str(F(p, f => f.Values.Get("LayoutName:" + (f.Page(f.WorkingPage)?.LayoutIndex ?? -1), (string)null), null));
        public static ushort* GetOLEClientAppName(CHslBaseFrame* p) => Str(F(p, f => f.Values.Get("OLEClientAppName", (string)null), null));
        public static ushort* GetServerFileId(CHslBaseFrame* p) => Str(F(p, f => f.Values.Get("ServerFileId", (string)null), null));
        public static ushort* GetSlideMasterName(CHslBaseFrame* p) => Str(F(p, f => f.Values.Get("SlideMasterName", (string)null), null));
        public static ushort* GetSlideMasterNameAt(CHslBaseFrame* p, int index) => Str(F(p, f => f.Values.Get("SlideMasterName:" + index, (string)null), null));
        public static ushort* GetSlideLayoutNameAt(CHslBaseFrame* p, int masterIndex, int index) => Str(F(p, f => f.Values.Get("LayoutName:" + masterIndex + ":" + index, (string)null), null));
        public static ushort* GetSlideNoteText(CHslBaseFrame* p, int pageIndex) => Str(F(p, f => f.Page(pageIndex)?.NoteText, null));
        public static ushort* GetSlidePageGUID(CHslBaseFrame* p, int pageIndex) => Str(F(p, f => f.Page(pageIndex)?.Guid, null));
        public static ushort* GetSlidePageTitle(CHslBaseFrame* p, int pageIndex, bool isForceUseTitle) => Str(F(p, f => SlideTitle(f, pageIndex, isForceUseTitle), null));
        public static int GetSlidePageIndexByGUID(CHslBaseFrame* p, ushort* pageGuid) => F(p, f => f.Pages.FindIndex(page => page.Guid == Text(pageGuid)), -1);
        public static int GetWorkingPageIndex(CHslBaseFrame* p) => F(p, f => f.Pages.Count == 0 ? -1 : f.WorkingPage, -1);
        public static int GetObjectTypeAtFirst(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetObjectTypeAtFirst", 0) ?? 0;
        public static int GetShowStateEditorMode(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetShowStateEditorMode", 0) ?? 0;
        public static int GetShowCursorType(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetShowCursorType", 0) ?? 0;
        public static int GetShowPenType(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetShowPenType", 0) ?? 0;
        public static int GetShowStampType(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetShowStampType", 0) ?? 0;
        public static int GetWorkPageSlideType(CHslBaseFrame* p) => Frame(p)?.Values.Get("GetWorkPageSlideType", 0) ?? 0;
        public static void* GetActiveShowView(CHslBaseFrame* p) => null;
        public static void ChangedCulture(CHslBaseFrame* p) { Frame(p)?.Values.Set("CultureChanged", true); }
        public static void ClearFindAllData(CHslBaseFrame* p) { Frame(p)?.Values.Remove("FindAll"); }
        public static void CreateBackupFile(CHslBaseFrame* p) { CreateBackupFile(Frame(p)); }
        public static void GetSlideSize(CHslBaseFrame* p, float* width, float* height) { FrameState f = Frame(p); if (f != null) { *width = f.SlideWidth; *height = f.SlideHeight; } }
        public static void GetSlideNoteSize(CHslBaseFrame* p, float* width, float* height) { FrameState f = Frame(p); if (f != null) { *width = f.SlideHeight; *height = f.SlideWidth; } }
        public static void InitDocTemplate(CHslBaseFrame* p) { Frame(p)?.Values.Set("DocTemplate", true); }
        public static void InitFrameLayout(CHslBaseFrame* p, bool isRegisterFilePath) { Frame(p)?.Values.Set("RegisterFilePath", isRegisterFilePath); }
        public static void OnMenuTabChanged(CHslBaseFrame* p) { Frame(p)?.Values.Set("MenuTabChanged", true); }
        public static void PostSaveDocument(CHslBaseFrame* p, ushort* filePath) { FrameState f = Frame(p); if (f != null) f.Values.Remove("SavingPath"); }
        public static void SetFocusMainView(CHslBaseFrame* p) { Frame(p)?.Values.Set("Focus", "MainView"); }
        public static void UpdateChangedSize(CHslBaseFrame* p) { Frame(p)?.Values.Set("SizeChanged", true); }
        public static void ResetSpellingDlg(CHslBaseFrame* p) { Frame(p)?.Values.Remove("Spelling"); }
        public static bool IsTrialDaysOver(CHslBaseFrame* p) => true;
        public static bool IsNetfficeExpired(CHslBaseFrame* p) => true;
    }
}
