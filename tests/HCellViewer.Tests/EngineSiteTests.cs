/*
 * These tests drive HclFrameProxy and HclAppProxy through a hand-written IHclFrameSiteCli that
 * records the callbacks it receives. The tests can then check when the frame is asked to close, to
 * supply a Save As name, to update its caption or to show status text. FrameOn links the two both
 * ways: the proxy is built on the site, and the site keeps the proxy so its CloseFrame can run the
 * closing check and dispose the proxy. The three tests close all frames, save a new workbook that
 * has no path, and page through the print preview of a CSV file. Site members the tests don't use
 * return fixed empty answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HclAppModule;
using Xunit;

namespace HCellViewer.Tests
{
    /// <summary>
    /// The sites the wrapper hands to the engine: the engine calls the frames back
    /// where the app expects it to (closing all frames, Save As).
    /// </summary>
    public class EngineSiteTests
    {
        [Fact]
        public void ClosingAllFramesClosesEachFrameThroughItsSite()
        {
            // The frame is held only by the site; the test reaches it through CloseAllFrames
            // alone.
            var site = new FrameSite();
            FrameOn(site);
            using (var app = new HclAppProxy())
            {
                Assert.True(app.CloseAllFrames());
            }
            // One call with option 0 shows that the single frame was closed exactly once.
            Assert.Equal(new[] { 0 }, site.Closed);
        }

        [Fact]
        public void SavingAWorkbookWithoutAPathAsksTheFrameForOne()
        {
            var site = new FrameSite();
            var frame = FrameOn(site);
            // A new document has no path, so saving it with a null path has to ask the site for
            // one.
            frame.NewDocument(0);
            string path = Path.Combine(Path.GetTempPath(), "EngineSiteTests_" + Guid.NewGuid().ToString("N") + ".cell");
            try
            {
                // SaveAsPath is still null, so GetSaveAsFilename declines and the save fails after
                // one request.
                Assert.False(frame.SaveDocument(null, 1, 0));
                Assert.Equal(1, site.SaveAsAsked);

                // The second attempt gets a path. Since CaptionUpdates ends at 1, only the
                // successful save updated the caption.
                site.SaveAsPath = path;
                Assert.True(frame.SaveDocument(null, 1, 0));
                Assert.True(File.Exists(path));
                Assert.Equal(path, frame.GetDocProxy().GetDocumentPath());
                Assert.Equal(1, site.CaptionUpdates);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ThePreviewMovesBetweenTheUsedPagesAndTellsTheFrameItsPage()
        {
            var site = new FrameSite();
            var frame = FrameOn(site);
            string path = Path.Combine(Path.GetTempPath(), "EngineSiteTests_" + Guid.NewGuid().ToString("N") + ".csv");
            // 90 rows on A4: two pages, three in landscape
            File.WriteAllText(path, string.Join("\n", new string('x', 90).ToCharArray()));
            // The command calls set this through ref to report whether the preview's page changed.
            bool moved = false;
            try
            {
                Assert.True(frame.OpenDocument(path, 1u, 0u, null));
                // PreviewActor runs the action; the preview's page actors run theirs through OnCommandAction
                using (BriraTor.TalretecAction preview = HclActionManager.GetInstance().CreateAction(frame.GetMarker(), 50932))
                    Assert.True(preview.Execute(null));
                // After the preview opens, the status bar shows the first of the two pages.
                Assert.Equal("Page 1 / 2", site.StatusText);
                // HclFrame.SetActiveLayout(2) then activates the frame: the page again, for the preview's own field
                site.StatusText = null;
                frame.OnActivate(true);
                Assert.Equal("Page 1 / 2", site.StatusText);
                // Command 50940 moves from page 1 to page 2 and reports the move.
                frame.OnCommandAction(50940, ref moved);
                Assert.True(moved);
                Assert.Equal("Page 2 / 2", site.StatusText);
                // At the last page the same command moves nothing and reports false.
                frame.OnCommandAction(50940, ref moved);
                Assert.False(moved);
                // Command 50934 goes back from page 2 to page 1.
                frame.OnCommandAction(50934, ref moved);
                Assert.Equal("Page 1 / 2", site.StatusText);
                // the preview's landscape button (HclPreviewFrameActor) changes the pages counted
                frame.OnCommandAction(50942, ref moved);
                // Turning the page to landscape makes the same 90 rows fill three pages.
                Assert.Equal("Page 1 / 3", site.StatusText);
            }
            finally
            {
                // This test never closes the frame through the site, so it disposes the frame
                // itself.
                frame.Dispose();
                File.Delete(path);
            }
        }

        /// <summary>A frame on the site, which the site closes as the frame window does.</summary>
        static HclFrameProxy FrameOn(FrameSite site)
        {
            // The site must hold the proxy before any callback runs, because CloseFrame uses it.
            site.Proxy = new HclFrameProxy(site, null);
            return site.Proxy;
        }

        /// <summary>A frame window as HclFrame answers for it.</summary>
        sealed class FrameSite : IHclFrameSiteCli
        {
            /// <summary>
            /// FrameOn sets this. Closed collects the option of each CloseFrame call, and the other
            /// fields hold a test's answers and counts.
            /// </summary>
            public HclFrameProxy Proxy;
            public readonly List<int> Closed = new List<int>();
            public string SaveAsPath, StatusText;
            public int SaveAsAsked, CaptionUpdates;

            /// <summary>
            /// The option is recorded before the proxy is asked, so even a refused close is listed;
            /// the proxy is disposed only when OnClosingFrame agrees.
            /// </summary>
            public bool CloseFrame(int option)
            {
                Closed.Add(option);
                if (!Proxy.OnClosingFrame(option))
                    return false;
                Proxy.Dispose();
                return true;
            }

            /// <summary>
            /// Returning false without a path makes the engine's save fail; only path is set, and
            /// saveAttr and filterIndex stay as they were passed in.
            /// </summary>
            public bool GetSaveAsFilename(ref string path, ref uint saveAttr, ref int filterIndex, string initialFileName, string fileFilter, string dialogTitle)
            {
                SaveAsAsked++;
                if (SaveAsPath == null)
                    return false;
                path = SaveAsPath;
                return true;
            }

            /// <summary>
            /// Counts caption refreshes, which the save test expects only after a save that
            /// succeeds.
            /// </summary>
            public void UpdateCaption() { CaptionUpdates++; }

            /// <summary>
            /// There is no real window, so the handle is zero and the remaining members give fixed
            /// answers.
            /// </summary>
            public IntPtr GetWindowHandle() { return IntPtr.Zero; }
            public void Activate() { }
            public bool ShowWindow(bool bShow) { return false; }
            public bool IsWindowVisible() { return false; }
            public bool SetShowFrameInPlaceActive(bool show) { return false; }
            public void SetWindowState(int nCmdShow) { }
            public int GetWindowState() { return 0; }
            public System.Windows.Size GetViewAreaSize() { return new System.Windows.Size(); }
            public void ArrangeWindow(int type) { }
            public void SetActiveLayout(int layoutType) { }
            public bool OpenDocument(string path, uint opentype, uint openattr, string arg) { return false; }
            public bool OpenDocument(uint openattr) { return false; }
            public bool GetOpenFilename(ref List<string> pathList, ref uint openAttr, string FileFilter, int filterIndex, string dialogTitle, bool allowMultiSelect) { return false; }
            public bool StartFullScreen() { return false; }
            public bool EndFullScreen() { return false; }
            public bool IsFullScreen() { return false; }
            public void SetHclView() { }
            public void SetPageLayoutView() { }
            public void GetCurSkinName(ref string skinName) { }
            public void SetSplitPos(int x, int y) { }
            public void NeedsRecoverSplitHorz(int height) { }
            public void NeedsRecoverSplitVert(int width) { }
            public int GetEqBarHeight() { return 0; }
            public int GetEqBarVisibleLines() { return 0; }
            public void SetEqBarVisibleLines(int nLines) { }
            public void SetNameDefineText(string lpszText) { }
            public int GetEqResizerHeight() { return 0; }
            /// <summary>
            /// This is the one stub the preview test relies on: it keeps the last status text.
            /// </summary>
            public void SetStatusBarText(string lpszText) { StatusText = lpszText; }
            public string GetStatusBarText() { return ""; }
            public string GetFrameId() { return ""; }
            public void ProgressStatus(int value, string text) { }
            public void UpdateLayout(int layoutType) { }
            public void ShowWorkSpace(int nID, bool show) { }
            public bool IsWorkSpaceVisible(int nID) { return false; }
            public void UpdateWorkspace(string id) { }
            public void GetSavePdfOptions(ref int nRange, ref int nTarget, ref int nQuality, ref int nHiddenSheet, ref int nStartPage, ref int nEndPage) { }
            public void ClearUserCatalog() { }
            public int GetDefaultPrecision(int type, bool isShape) { return 0; }
            public bool IsInstalledAssistant() { return false; }
        }
    }
}
