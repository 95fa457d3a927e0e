// Stand-in for the engine's side of the sites HclAppModule hands to the native spreadsheet engine
// (HclEngine): each frame's site and formula bar site, kept by pointer, and the wrapper's entry
// points of the frame site (its interface slots), through which the engine calls the app back:
// the save-as path of a workbook that has none, the caption after a save, the status bar's text
// (the print preview's page) and the frame's close when the app closes all frames.
using System;
using HclEngine;
using TalretecOfficeUtil;

namespace HclEngine
{
    public unsafe partial class HclNatives
    {
        public static void HclSetFrameSite(CHclFrame* frame, HclAppModule.HclFrameSiteProxy* site)
        {
            FrameState f = Frame(frame);
            if (f == null) return;
            f.Site = (IntPtr)site;
            if (site == null) f.CloseFrameEntry = f.GetSaveAsFilenameEntry = f.UpdateCaptionEntry = f.SetStatusBarTextEntry = IntPtr.Zero;
        }

        /// <summary>The frame site's entry points: CloseFrame, GetSaveAsFilename, UpdateCaption and SetStatusBarText.</summary>
        public static void HclSetFrameSiteEntries(CHclFrame* frame, void* closeFrame, void* getSaveAsFilename, void* updateCaption, void* setStatusBarText)
        {
            FrameState f = Frame(frame);
            if (f == null) return;
            f.CloseFrameEntry = (IntPtr)closeFrame;
            f.GetSaveAsFilenameEntry = (IntPtr)getSaveAsFilename;
            f.UpdateCaptionEntry = (IntPtr)updateCaption;
            f.SetStatusBarTextEntry = (IntPtr)setStatusBarText;
        }

        /// <summary>The formula bar the frame edits cell text through; null when it goes.</summary>
        public static void HclSetEqEditSite(CHclFrame* frame, HclAppModule.HclEqEditSiteProxy* site)
        {
            FrameState f = Frame(frame);
            if (f != null) f.EqEditSite = (IntPtr)site;
        }

        /// <summary>
        /// Has the frame's site close the frame's window (which closes the frame in the engine
        /// through OnClosingFrame and destroys it); false when the frame has no site to ask.
        /// </summary>
        public static bool CloseFrameBySite(CHclFrame* frame, int option, out bool closed)
        {
            FrameState f = Frame(frame);
            closed = false;
            if (f == null || f.Site == IntPtr.Zero || f.CloseFrameEntry == IntPtr.Zero) return false;
            closed = ((delegate*<HclAppModule.HclFrameSiteProxy*, int, bool>)f.CloseFrameEntry)((HclAppModule.HclFrameSiteProxy*)f.Site, option);
            return true;
        }

        /// <summary>
        /// Asks the frame's site for the path to save the workbook under (its save-as dialog),
        /// with the engine's save filter; fileType becomes the type of the chosen filter. False
        /// when the user cancelled or the frame has no site to ask.
        /// </summary>
        public static bool AskSaveAsPath(FrameState f, ref string path, ref int fileType, ref uint saveAttr)
        {
            if (f == null || f.Site == IntPtr.Zero || f.GetSaveAsFilenameEntry == IntPtr.Zero) return false;
            DocState d = f.Doc;
            ushort* filter = HclGetFileFilter(true, false);
            ushort* chosen = null;
            int filterIndex = 1;
            uint attr = saveAttr;
            bool ok = ((delegate*<HclAppModule.HclFrameSiteProxy*, ushort**, uint*, int*, ushort*, ushort*, ushort*, bool>)f.GetSaveAsFilenameEntry)(
                (HclAppModule.HclFrameSiteProxy*)f.Site, &chosen, &attr, &filterIndex, Str(d.Path.Length > 0 ? d.Path : d.Title), filter, Str("Save As"));
            HclFreeString(filter);
            string text = Text(chosen);
            HclFreeString(chosen);
            if (!ok || string.IsNullOrEmpty(text)) return false;
            path = text;
            fileType = HclGetSaveFileType(filterIndex, false);
            saveAttr = attr;
            return true;
        }

        /// <summary>Has the frame's site show the workbook's title again (after it was saved under a new name).</summary>
        public static void UpdateCaptionBySite(FrameState f)
        {
            if (f != null && f.Site != IntPtr.Zero && f.UpdateCaptionEntry != IntPtr.Zero)
                ((delegate*<HclAppModule.HclFrameSiteProxy*, void>)f.UpdateCaptionEntry)((HclAppModule.HclFrameSiteProxy*)f.Site);
        }

        /// <summary>Has the frame's site show the text in its status bar (in the print preview, the preview's own field).</summary>
        public static void SetStatusBarTextBySite(FrameState f, string text)
        {
            if (f != null && f.Site != IntPtr.Zero && f.SetStatusBarTextEntry != IntPtr.Zero)
                ((delegate*<HclAppModule.HclFrameSiteProxy*, ushort*, void>)f.SetStatusBarTextEntry)((HclAppModule.HclFrameSiteProxy*)f.Site, Str(text));
        }
    }
}
