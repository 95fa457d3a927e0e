using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BrineVo;
using BriraTor;
using HslAppModule;
using HslEngine;
using Xunit;

namespace MelvaNorViewer.Tests
{
    /// <summary>
    /// The viewer's jobs as its actors run them: the engine actions of the commands, through
    /// HslAppModule, on a frame holding a listing of four slide titles. The frames and the app
    /// answer the engine through their sites, as HslFrame and HslApp do.
    /// </summary>
    public class EngineJobTests : IDisposable
    {
        static readonly string[] Titles = { "Intro", "Plan", "Budget", "Questions" };
        readonly string folder = Path.Combine(Path.GetTempPath(), "EngineJobTests_" + Guid.NewGuid().ToString("N"));
        readonly string listing;
        readonly HslAppProxy app = new HslAppProxy();
        readonly List<HslFrameProxy> frames = new List<HslFrameProxy>();
        readonly List<Recorder<IHslFrameSiteCli>> sites = new List<Recorder<IHslFrameSiteCli>>();

        public EngineJobTests()
        {
            Directory.CreateDirectory(folder);
            listing = Write("talk.show", string.Join("\n", Titles) + "\n");
        }

        public void Dispose()
        {
            foreach (HslFrameProxy frame in frames) frame.Dispose();
            app.Dispose();
            Directory.Delete(folder, true);
        }

        string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>A frame with its site and window, as HslFrame.CreateNewFrame makes it.</summary>
        HslFrameProxy NewFrame()
        {
            HslFrameProxy frame = app.CreateNewFrame();
            Recorder<IHslFrameSiteCli> site = new Recorder<IHslFrameSiteCli>();
            frame.SetFrameSite(site.Site, null);
            frame.SetWindowHandle(new IntPtr(1000 + frames.Count));
            frames.Add(frame);
            sites.Add(site);
            return frame;
        }

        /// <summary>Runs the action as HslActor does: its defaults, the values the dialog gives, then Execute.</summary>
        static bool Run(HslFrameProxy frame, int actionId, int setId = 0, Action<TalretecParameterSet> dialog = null)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), actionId))
            using (TalretecParameterSet set = new TalretecParameterSet(setId > 0 ? setId : action.GetSetId()))
            {
                action.GetDefault(set);
                dialog?.Invoke(set);
                return action.Execute(set);
            }
        }

        /// <summary>The open action with the set HslFileManager.OpenDocument and OpenDlgActor build.</summary>
        static bool Open(HslFrameProxy frame, string path)
        {
            return Run(frame, 53761, 12292, set =>
            {
                TalretecParameterArray paths = new TalretecParameterArray(1);
                paths.SetString(0, path);
                set.SetItemArray(28672, paths);
            });
        }

        HslFrameProxy Opened()
        {
            HslFrameProxy frame = NewFrame();
            Assert.True(Open(frame, listing));
            return frame;
        }

        static unsafe AppState EngineApp() => HslNatives.App(HslNatives.HslGetApp());

        [Fact]
        public void AnOpenedListingGivesTheSlideListOneSlideALineInTheNormalLayout()
        {
            HslFrameProxy frame = Opened();
            using (HslViewProxy thumbnails = new HslViewProxy(frame.GetMarker(), 10, null))
            {
                Assert.Equal(4, thumbnails.GetPageCount());
            }
            Assert.Equal(Titles, Enumerable.Range(0, 4).Select(i => frame.GetSlidePageTitle(i, false)));
            Assert.Equal(new object[] { 1, true }, sites[0].Args("InitLayout"));
        }

        [Fact]
        public void OpeningOnAFrameHoldingADocumentOpensTheFileInAFrameTheAppGives()
        {
            HslFrameProxy first = Opened();
            app.SetSite(new AppSite(this));
            string other = Write("other.show", "One\nTwo\n");

            Assert.True(Open(first, other));

            Assert.Equal(listing, first.GetDocumentPath());
            Assert.Equal(2, frames.Count);
            Assert.Equal(other, frames[1].GetDocumentPath());
            Assert.Equal(2, frames[1].GetSlidePageCount());
        }

        [Fact]
        public void CloseEmptiesTheFrameAndExitClosesEveryFrameThroughItsSite()
        {
            HslFrameProxy frame = Opened();
            Opened();

            Assert.True(Run(frame, 53763));
            Assert.False(frame.IsAttachDocument());
            Assert.Equal(0, frame.GetSlidePageCount());

            Assert.True(Run(frame, 53791));
            Assert.All(sites, site => Assert.NotNull(site.Args("Destroy")));
        }

        [Fact]
        public void TheShowStartsMovesWithinTheSlidesAndEnds()
        {
            HslFrameProxy frame = Opened();
            Assert.Null(frame.GetShowMarker());

            Assert.True(Run(frame, 53443));
            Assert.Equal(Titles, frame.GetShowMarker().GetNavigatorPageNames());
            int[] pages = new[] { 34504, 34504, 34503, 34510, 34504, 34509 }
                .Select(move => { Assert.True(Run(frame, move)); return frame.GetShowMarker().GetCurrentNavigatorPageIndex(); })
                .ToArray();
            Assert.Equal(new[] { 1, 2, 1, 3, 3, 0 }, pages);

            Assert.True(Run(frame, 34501));
            Assert.Null(frame.GetShowMarker());
            Assert.False(Run(frame, 34504));

            // ShowCurrent starts the show at the working slide
            frame.GetMarker().ChangeSelectPage(2);
            Assert.True(Run(frame, 53443, 0x25e));
            Assert.Equal(2, frame.GetShowMarker().GetCurrentNavigatorPageIndex());
        }

        [Fact]
        public void TheShowGoesToTheSlideOfANavigatorEntryOrOfTheSlideListsSet()
        {
            HslFrameProxy frame = Opened();
            Assert.False(HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), 35074 + 2));
            Run(frame, 53443);

            // NavigatorPageListActor: the first entry's action plus the entry's index
            Assert.True(HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), 35074 + 2));
            Assert.Equal(2, frame.GetShowMarker().GetCurrentNavigatorPageIndex());
            Assert.False(HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), 35074 + 4));
            // ShowPageListDlg: the slide in item 16385 of set 534
            Assert.True(Run(frame, 0x8901, 534, set => set.SetUInt(16385, 8, 1)));
            Assert.Equal(1, frame.GetShowMarker().GetCurrentNavigatorPageIndex());
        }

        [Fact]
        public void PointerAndPenKeepTheKindTheActorsSet()
        {
            HslFrameProxy frame = Opened();
            Run(frame, 53443);

            Assert.True(Run(frame, 34478, 0x2d0, set => set.SetInt(1, 4, 5)));
            Assert.True(Run(frame, 34470, 0x2d0, set => set.SetInt(1, 4, 7)));

            Assert.Equal(5, frame.GetShowCursorType());
            Assert.Equal(7, frame.GetShowPenType());
        }

        [Fact]
        public void TheShowsPopupActionOpensTheShowMenuThroughTheFrameworkSite()
        {
            Recorder<IOfficeFrameworkSiteCli> framework = new Recorder<IOfficeFrameworkSiteCli>();
            app.CreateInstance(framework.Site, null, null, null, null, null, null);
            HslFrameProxy frame = Opened();

            Assert.False(Run(frame, 34519));
            Run(frame, 53443);
            Assert.True(Run(frame, 34519));

            Assert.Equal(41, framework.Args("PopupMenu")[0]);
            Assert.Equal(listing, framework.Args("AddRecentFile")[0]);
        }

        [Fact]
        public void PrintingQueuesAJobOfTheSlidesInTheDialogsRange()
        {
            HslFrameProxy frame = Opened();
            TalretecParameterSet defaults = null;

            Assert.True(Run(frame, 32784, 546, set =>
            {
                defaults = set.GetItemSet(16384);
                TalretecParameterSet option = new TalretecParameterSet(16384);
                option.SetUInt(16390, 6, 0);
                option.SetString(16385, "2-3");
                set.SetItemSet(16384, option);
            }));

            Assert.Equal("talk.show", defaults.GetString(16389));
            Assert.Equal(4, defaults.GetUInt(16399));
            PrintJob job = EngineApp().PrintJobs.Last();
            Assert.Equal(listing, job.FilePath);
            Assert.Equal(new[] { 2, 3 }, job.Slides);
        }

        [Fact]
        public void ShellPrintQueuesEverySlideOfTheFile()
        {
            Assert.True(app.PrintFile(listing, "Printer 1", 0, 1, 0));
            PrintJob job = EngineApp().PrintJobs.Last();
            Assert.Equal(new[] { 1, 2, 3, 4 }, job.Slides);
            Assert.Equal("Printer 1", job.PrinterName);

            Assert.False(app.PrintFile(Path.Combine(folder, "missing.show"), null, 0, 1, 0));
        }

        [Fact]
        public void TextExportWritesTheSlideTitlesOfAFileNoFrameHolds()
        {
            string target = Path.Combine(folder, "talk.txt");

            Assert.Equal(0, app.ExportText(listing, target));

            Assert.Equal(Titles, File.ReadAllLines(target));
        }

        [Fact]
        public void ZoomChangesTheSlideViewsZoomWhichTheStatusBarShows()
        {
            HslFrameProxy frame = Opened();
            using (HslViewProxy view = new HslViewProxy(frame.GetMarker(), 1, null))
            {
                view.OnChangingSize(new System.Windows.Size(480, 270));

                Assert.True(Run(frame, 53416));
                Assert.Equal(50, view.GetZoom());
                Assert.True(Run(frame, 53417));
                Assert.Equal(60, view.GetZoom());
                Assert.True(Run(frame, 53324, 12318, set => { set.SetUInt(0, 8, 5); set.SetFloat(1, 10, 150f); }));
                Assert.Equal(150, view.GetZoom());
                Assert.Equal(150, frame.GetUIHelper().GetZoom());
            }
        }

        [Fact]
        public void TheStatusBarSlidersValueZoomsTheSlideViewAndTheSliderReadsItBack()
        {
            HslFrameProxy frame = Opened();
            using (new HslViewProxy(frame.GetMarker(), 1, null))
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), 53335))
            using (TalretecParameterSet set = new TalretecParameterSet(12318))
            {
                // the set StatusBarZoomSliderActor runs the slider's action with: the user's percent
                set.SetUInt(0, 8, 5);
                set.SetFloat(1, 10, 230f);
                Assert.True(action.Execute(set));

                Assert.Equal(new KeyValuePair<bool, float>(true, 230f), frame.GetUIHelper().GetValue(53335));
            }
        }

        [Fact]
        public void FindMovesToTheNextSlideWhoseTitleHasTheText()
        {
            HslFrameProxy frame = Opened();

            Assert.True(Run(frame, 32928, 547, set => set.SetString(0, "budget")));
            Assert.Equal(2, frame.GetWorkingPageIndex());
            Assert.False(Run(frame, 32928, 547, set => { set.SetString(0, "budget"); set.SetUInt(1, 6, 1); }));
            Assert.Equal(2, frame.GetWorkingPageIndex());
        }

        [Fact]
        public void DocumentInformationGivesThePathTimesAndSlideCount()
        {
            HslFrameProxy frame = Opened();
            TalretecParameterSet info = new TalretecParameterSet(12306);

            Assert.True(Run(frame, 32771, 12306, set => info.Merge(set)));

            Assert.Equal(listing, info.GetString(4));
            Assert.Equal(File.GetLastWriteTime(listing).ToString("yyyy-MM-dd HH:mm"), info.GetString(17));
            Assert.Equal(4, info.GetInt(20));
        }

        [Fact]
        public void ADocumentUnderDrmIsRefusedAtOpenAndAPlainOnesActionsRun()
        {
            Recorder<IOfficeFrameworkSiteCli> framework = new Recorder<IOfficeFrameworkSiteCli>();
            app.CreateInstance(framework.Site, null, null, null, null, null, null);
            HslFrameProxy drm = NewFrame();

            Assert.False(Open(drm, Write("locked.show", "DRM\0Secret\n")));
            Assert.False(drm.IsAttachDocument());
            Assert.Null(framework.Args("AddRecentFile"));

            Opened();
            Assert.True(HslDRMManagerProxy.GetInstance().CheckActionExecute(32784, new IntPtr(1001)));
            Assert.True(HslDRMManagerProxy.GetInstance().CheckActionEnable("ShowNext", new IntPtr(1001)));
            Assert.Equal(listing, framework.Args("AddRecentFile")[0]);
        }

        /// <summary>The app as HslApp answers the engine: a frame for a document is a new frame with its site.</summary>
        sealed class AppSite : IHslAppSiteCli
        {
            readonly EngineJobTests tests;
            public AppSite(EngineJobTests tests) { this.tests = tests; }
            public HslFrameProxy CreateFrame(bool isShow, bool isNewDoc) => tests.NewFrame();
            public IHslSmartTagCtrlCli CreateSmartTag() => null;
            public void DoHTMLHelp(string relativeHelp) { }
            public bool IsUseableExternalAddin(int addinType) => false;
            public bool ExecuteExternalAddinCommand(int addinType, int commandId, int value) => false;
            public void OnNotifyFileSaveComplete(string filePath) { }
        }

        /// <summary>A site of interface T that keeps the arguments of each call and answers with the return type's default.</summary>
        sealed class Recorder<T> : RealProxy
        {
            readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

            public Recorder() : base(typeof(T)) { }

            public T Site => (T)GetTransparentProxy();

            /// <summary>The arguments of the last call of the method; null when it was not called.</summary>
            public object[] Args(string method) => calls.LastOrDefault(call => call.Key == method).Value;

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                calls.Add(new KeyValuePair<string, object[]>(call.MethodName, call.Args));
                Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object result = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
