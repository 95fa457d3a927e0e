using System;
using System.IO;
using BriraTor;
using HwordAppModule;
using HwordDefine;
using HwordDefine.Default;
using HwordEngineModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The viewer's jobs at the engine, through HwordAppModule as the app calls it: the action ids,
    /// parameter items and numbers the app's actors and dialogs use.
    /// </summary>
    public class EngineTests
    {
        /// <summary>HwordViewerFrame.OpenDocument registers every file it opened with its frame.</summary>
        [Fact]
        public void AnOpenedFileReachesTheAppsRecentListThroughTheFrameworkSite()
        {
            FrameworkSite framework = new FrameworkSite();
            using (OpenedDocument opened = new OpenedDocument("text", framework.Site))
            {
                opened.Frame.RegisterFilePath(opened.Path);
                Assert.Equal(new[] { opened.Path }, framework.RecentFiles);
            }
        }

        /// <summary>
        /// HwordViewerFrame offers the text-encoding dialog, and opens again with the chosen code page,
        /// only for a file of type FT_TEXT_UTF8; a file under DRM is refused, whatever its name.
        /// </summary>
        [Fact]
        public void AFileUnderDrmIsOfTheDrmTypeWhateverItsName()
        {
            string path = Path.Combine(Path.GetTempPath(), "HwordTests_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllBytes(path, new byte[] { (byte)'D', (byte)'R', (byte)'M', 0, (byte)'a', (byte)'b' });
            try
            {
                CHwordEngineProxy engine = new CHwordEngineProxy();
                Assert.Equal(HwordEngineProxy.HwordFileType.FT_SYDRM, engine.GetFileType(path));
                Assert.Equal(0u, new CHwordEngineSiteProxy().DRMAuthenticate(path));
                using (OpenedDocument plain = new OpenedDocument("ab"))
                    Assert.Equal(HwordEngineProxy.HwordFileType.FT_TEXT_UTF8, engine.GetFileType(plain.Path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// ZoomDlgActor hands the engine fit width as 2 and fit page as 1 (HwordZoomType); the view
        /// reports them back in the same numbers to the zoom list and the zoom button's caption.
        /// </summary>
        [Fact]
        public void TheZoomDialogsFitWidthAndFitPageAreTheViewsOwn()
        {
            using (OpenedDocument opened = new OpenedDocument(OpenedDocument.Lines(3)))
            {
                int type = 0;
                float zoom = 0;
                foreach (HwordZoomType fit in new[] { HwordZoomType.HWORD_ZOOM_FIT_WIDTH, HwordZoomType.HWORD_ZOOM_FIT_PAGE })
                    using (TalretecParameterSet set = new TalretecParameterSet(41))
                    {
                        set.SetUInt((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_TYPE, 4, (int)fit);
                        set.SetFloat((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_VALUE, 10, 1f);
                        Assert.True(opened.Run(54018, set));
                    }
                opened.View.GetZoomState(ref type, ref zoom);
                Assert.Equal((int)ZoomList.ZOOM_LIST_FULL_PAGE, type);
                Assert.Equal(Talretec.Office.Dlg.ZoomDlg.Toolbar_ZoomPageFit, type);
                Assert.Equal(opened.Frame.ComputeZoomFitPage(), zoom);
                Assert.Equal(Talretec.Office.Dlg.ZoomDlg.Toolbar_ZoomPageWidth, (int)ZoomList.ZOOM_LIST_PAGEWIDTH);
            }
        }

        /// <summary>
        /// The status bar's word count is of the whole document, or, when the document information
        /// dialog turned whole-document statistics off, of the pages up to the caret's.
        /// </summary>
        [Fact]
        public void TheWordCountIsOfTheWholeDocumentOrOfThePagesUpToTheCarets()
        {
            using (OpenedDocument opened = new OpenedDocument(OpenedDocument.Lines(100)))
            {
                Assert.Equal(200, opened.Doc.GetWordCount(true));
                Assert.Equal(80, opened.Doc.GetWordCount(false));
                Assert.True(opened.Marker.GotoWhatNumber(0, 2, 0));
                Assert.Equal(160, opened.Doc.GetWordCount(false));
                Assert.Equal(3, opened.Doc.GetTotalPage());
            }
        }

        /// <summary>FindDlgActor and the quick search run the find action with the text in item 512.</summary>
        [Fact]
        public void FindSelectsTheNextMatchAfterTheCaret()
        {
            using (OpenedDocument opened = new OpenedDocument(OpenedDocument.Lines(100)))
            {
                Assert.True(opened.Marker.GotoWhatNumber(0, 2, 0));
                using (TalretecParameterSet set = new TalretecParameterSet(9))
                {
                    set.SetString((int)HwordFind.SZ_FIND_NAME, "LINE 5");
                    Assert.True(opened.Run((int)ActionID.FIND_FIND, set));
                }
                Assert.Equal("line 5", opened.Marker.GetSelectedText());
                Assert.Equal(1, opened.Marker.GetCurrentPage());
                Assert.Equal(11, opened.Marker.GetFindReplace().ItemCount);
            }
        }

        /// <summary>
        /// ToggleGridActor runs the grid action on the active frame; the Check's updater reads its
        /// checked state back through UpdateAction.
        /// </summary>
        [Fact]
        public void TheGridToggleReadsCheckedWhileTheGridIsOn()
        {
            using (OpenedDocument opened = new OpenedDocument("text"))
            {
                HwordActionManager actions = HwordActionManager.GetInstance();
                foreach (bool on in new[] { true, false })
                {
                    Assert.True(actions.ExecuteAction(opened.Marker, opened.View, opened.Doc, 54024));
                    Assert.True(actions.UpdateAction(opened.Marker, opened.View, opened.Doc, 54024, out bool enabled, out bool check));
                    Assert.Equal(on, check);
                }
            }
        }

        /// <summary>GotoDlgActor moves by GotoWhatNumber: page (0) or line (2), to a number or by a count.</summary>
        [Fact]
        public void GoToMovesToAPageOrLineAndRefusesOneOutOfTheDocument()
        {
            using (OpenedDocument opened = new OpenedDocument(OpenedDocument.Lines(100)))
            {
                Assert.True(opened.Marker.GotoWhatNumber(0, 3, 0));
                Assert.Equal(2, opened.Marker.GetCurrentPage());
                Assert.True(opened.Marker.GotoWhatNumber(0, 1, 2));
                Assert.Equal(1, opened.Marker.GetCurrentPage());
                Assert.False(opened.Marker.GotoWhatNumber(0, 4, 0));
                Assert.True(opened.Marker.GotoWhatNumber(2, 30, 0));
                Assert.Equal(0, opened.Marker.GetCurrentPage());
                Assert.True(opened.Marker.GotoWhatNumber(2, 15, 1));
                Assert.Equal(1, opened.Marker.GetCurrentPage());
            }
        }

        /// <summary>PrintDlgActor runs the print action with the printer in item 513; the range it checks first.</summary>
        [Fact]
        public void PrintQueuesTheDocumentOnThePrinterChosen()
        {
            using (OpenedDocument opened = new OpenedDocument(OpenedDocument.Lines(100)))
            {
                Assert.True(opened.Marker.IsValidPrintRange("1-2,3"));
                Assert.False(opened.Marker.IsValidPrintRange("2-4"));
                using (TalretecParameterSet set = new TalretecParameterSet(3))
                {
                    set.SetString(513, "Printer A");
                    Assert.True(opened.Run(53515, set));
                }
                HwordAppModuleApi.PrintJob job = Assert.Single(PrintJobs(opened.Frame));
                Assert.Equal("Printer A", job.PrinterName);
                Assert.Equal(opened.Path, job.FilePath);
                Assert.Equal(3, job.Pages);
            }
        }

        /// <summary>
        /// HwordFrameView disposes its frame view proxy, which frees the native site cell; a second
        /// Dispose (or the finalizer) must not free that cell again.
        /// </summary>
        [Fact]
        public void DisposingTheFrameViewProxyTwiceFreesItsNativeSiteOnce()
        {
            HwordFrameViewProxy proxy = new HwordFrameViewProxy();
            proxy.SetFrameViewSiteProxy(null);
            proxy.Dispose();
            proxy.Dispose();
        }

        /// <summary>The print jobs the engine queued for the frame (no call of the app reads them).</summary>
        static unsafe System.Collections.Generic.List<HwordAppModuleApi.PrintJob> PrintJobs(HwordFrameProxy frame)
        {
            return TalretecOfficeUtil.NativeState.Of<HwordAppModuleApi.FrameState>(frame.GetNativeFrame()).PrintJobs;
        }
    }
}
