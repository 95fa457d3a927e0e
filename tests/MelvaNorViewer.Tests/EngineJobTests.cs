using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Input;
using System.Xml.Linq;
using BrineVo;
using BriraTor;
using Hsl;
using Hsl.Actor;
using HslAppModule;
using HslEngine;
using Shared.Tests;
using Talretec.Controls;
using Talretec.Controls.Manager;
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
        static unsafe FrameState EngineFrame(int index) => HslNatives.Frame((CHslFrame*)EngineApp().Frames[index]);

        /// <summary>
        /// Lays ShortCutManager out as the tests load. Under Mono a scan of the framework's types
        /// (ActorFactory.FindType, in any actor lookup) marks Engine, whose FrameSite needs WPF, as
        /// failed, and a ShortCutManager laid out after that does not load (its Engine field).
        /// </summary>
        [ModuleInitializer]
        internal static void LoadShortCutManager() => new ShortCutManager();

        delegate bool? PressKey(FrameSite frameSite, ModifierKeys modifiers, Key key, ShortCutMode targetMode, bool useDefaultMode);

        /// <summary>
        /// ShortCutManager.ProcessShortCut's ModifierKeys overload. Mono cannot read the KeyEventArgs
        /// overload (PresentationCore) and so binds no direct call: it is bound through reflection.
        /// </summary>
        static PressKey Bind(ShortCutManager manager)
        {
            foreach (MethodInfo method in typeof(ShortCutManager).GetMethods())
            {
                try
                {
                    if (method.Name == "ProcessShortCut")
                        return (PressKey)Delegate.CreateDelegate(typeof(PressKey), manager, method);
                }
                catch (FileNotFoundException)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Presses keys as HslFrame's KeyDown does on the view: ShortCutManager.ProcessShortCut, in
        /// the key mode the engine gives, on the maps of the shipped MelvaNorViewer_shortcuts.xml (read
        /// here as the UX XML loader reads them: the loader needs WPF). A matched key reaches
        /// RunShortCut, which asks the frame site for its command; there is no frame site under Mono
        /// (it needs WPF), so the command of the shortcut matched, the last one the search read, has
        /// its actor run on the frame.
        /// </summary>
        static Func<Key, ModifierKeys, bool?> Keys(HslFrameProxy frame)
        {
            Dictionary<string, Command> commands = AppCommands.CreateDeclaredCommands("MelvaNorViewer", new HslCommandFactory().Create);
            AppCommands.InitAppCommandManager<HslCommandManager>(commands, typeof(HslFrameEngine), typeof(HslApp));
            ShortCutManager manager = new ShortCutManager();
            ShortCut read = null;
            foreach (XElement map in XElement.Load(Path.Combine(AppCommands.UxXmlFolder("MelvaNorViewer"), "MelvaNorViewer_shortcuts.xml")).Elements())
            {
                ShortCutMode mode = (ShortCutMode)Enum.Parse(typeof(ShortCutMode), (string)map.Attribute("shortcutMode"), true);
                ShortCutMap shortCuts = new ShortCutMap(mode);
                AppCommands.SetField(typeof(ShortCutMap), shortCuts, "shortCuts", new ReadShortCuts(shortCut => read = shortCut));
                foreach (XElement shortCut in map.Elements())
                    shortCuts.Add(new ShortCut(mode, (string)shortCut.Attribute("command"),
                        (ModifierKeys)Enum.Parse(typeof(ModifierKeys), ((string)shortCut.Attribute("modifiers") ?? "None").Replace("Ctrl", "Control").Replace('+', ',')),
                        (Key)Enum.Parse(typeof(Key), (string)shortCut.Attribute("prevKey"))));
                manager.ShortCutMaps.Add(mode, shortCuts);
            }
            PressKey press = Bind(manager);
            return (key, modifiers) =>
            {
                try
                {
                    return press(null, modifiers, key, (ShortCutMode)frame.GetShortCutMode(), true);
                }
                catch (NullReferenceException e) when (e.TargetSite.Name == "RunShortCut")
                {
                    RunActor(frame, (HslCommand)commands[read.CommandName]);
                    return true;
                }
            };
        }

        /// <summary>A map's shortcuts, each of which tells when ShortCutManager's search reads it.</summary>
        sealed class ReadShortCuts : List<ShortCut>, IEnumerable<ShortCut>
        {
            readonly Action<ShortCut> read;
            public ReadShortCuts(Action<ShortCut> read) { this.read = read; }

            IEnumerator<ShortCut> IEnumerable<ShortCut>.GetEnumerator()
            {
                foreach (ShortCut shortCut in this)
                {
                    read(shortCut);
                    yield return shortCut;
                }
            }
        }

        /// <summary>
        /// Runs the command's actor (HslActorFactory) as HslActor.Run does on the frame: the
        /// command's action and set, its defaults, Modify, then Execute.
        /// </summary>
        static bool RunActor(HslFrameProxy frame, HslCommand command)
        {
            using (HslActor actor = (HslActor)new HslActorFactory().Create(command.Name + "Actor"))
            {
                TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), command.ActionId);
                AppCommands.SetField(typeof(HslActor), actor, "Action", action);
                AppCommands.SetField(typeof(HslActor), actor, "IsInit", true);
                TalretecParameterSet set = new TalretecParameterSet(command.ParameterSetId > 0 ? command.ParameterSetId : action.GetSetId());
                bool result = actor.GetDefault(ref set) && actor.Modify(ref set) == 1 && actor.Execute(set);
                set.Dispose();
                return result;
            }
        }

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
        public void TheShowsKeysStartMoveAndEndItInTheModeTheEngineGives()
        {
            HslFrameProxy frame = Opened();
            Func<Key, ModifierKeys, bool?> press = Keys(frame);

            Assert.Equal((int)ShortCutMode.None, frame.GetShortCutMode());
            press(Key.F5, ModifierKeys.None);
            Assert.Equal((int)ShortCutMode.SlideShow, frame.GetShortCutMode());
            int[] pages = new[] { Key.Right, Key.Right, Key.Left, Key.End, Key.Home }
                .Select(key => { press(key, ModifierKeys.None); return frame.GetShowMarker().GetCurrentNavigatorPageIndex(); })
                .ToArray();
            Assert.Equal(new[] { 1, 2, 1, 3, 0 }, pages);
            // a key no map binds gives null: HslFrame leaves it to the view
            Assert.Null(press(Key.A, ModifierKeys.None));

            press(Key.Escape, ModifierKeys.None);
            Assert.Null(frame.GetShowMarker());
            Assert.Equal((int)ShortCutMode.None, frame.GetShortCutMode());
        }

        /// <summary>What the show's updaters read after each key: the cursor and pen types, the checked ink, the ink to erase; the screen shown.</summary>
        [Fact]
        public void ThePointerPenScreenAndInkKeysKeepTheirStateInTheShow()
        {
            HslFrameProxy frame = Opened();
            Func<Key, ModifierKeys, bool?> press = Keys(frame);
            Run(frame, 53443);
            HslUIHelper ui = frame.GetUIHelper();

            int[][] cursors = new[] { Key.L, Key.P, Key.I, Key.E, Key.U, Key.A }
                .Select(key => { press(key, ModifierKeys.Control); return new[] { frame.GetShowCursorType(), frame.GetShowPenType() }; })
                .ToArray();
            Assert.Equal(new[] { new[] { 5, 0 }, new[] { 10, 1 }, new[] { 13, 4 }, new[] { 14, 5 }, new[] { 19, 0 }, new[] { 0, 0 } }, cursors);

            // the black and white screens are plain buttons: the screen shown is the engine's
            int[] screens = new[] { Key.B, Key.W, Key.W }
                .Select(key => { press(key, ModifierKeys.None); return EngineFrame(0).ShowScreen; })
                .ToArray();
            Assert.Equal(new[] { 34465, 34466, 0 }, screens);

            Assert.True(ui.IsCheckedAction(34467));
            press(Key.M, ModifierKeys.Control);
            Assert.False(ui.IsCheckedAction(34467));

            // the stand-in has no show window to draw in: the strokes are put where it keeps them
            EngineFrame(0).ShowInk = 2;
            Assert.True(frame.GetShowMarker().IsExistEnableEraseInk());
            press(Key.E, ModifierKeys.None);
            Assert.False(frame.GetShowMarker().IsExistEnableEraseInk());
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
                // the value the status bar's zoom slider reads back
                Assert.Equal(new KeyValuePair<bool, float>(true, 150f), frame.GetUIHelper().GetValue(53335));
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
        public void TheMenuBarsSearchGoesToTheNextSlideHoldingTheTextRoundToTheFirst()
        {
            HslFrameProxy frame = Opened();

            // the total find with the search box's text, as HslFrame.FrameWindow_SearchTextChanged runs it
            int[] found = Enumerable.Range(0, 3)
                .Select(i => { Assert.True(Run(frame, 32931, 0x30E0, set => { set.SetString(0x7000, "N"); set.SetUInt(0x7001, 6, 0); })); return frame.GetWorkingPageIndex(); })
                .ToArray();
            Assert.Equal(new[] { 1, 3, 0 }, found);
            Assert.False(Run(frame, 32931, 0x30E0, set => set.SetString(0x7000, "missing")));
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

            string locked = Write("locked.show", "DRM\0Secret\n");
            Assert.False(Open(drm, locked));
            Assert.False(drm.IsAttachDocument());
            Assert.Null(framework.Args("AddRecentFile"));
            // the text export (/doc2text) gives the engine's DRM refusal
            Assert.Equal(HslNatives.ErrorDrm, app.ExportText(locked, Path.Combine(folder, "locked.txt")));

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

namespace System.Runtime.CompilerServices
{
    /// <summary>The C# module initializer's attribute, which .NET Framework 4.8 does not declare.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
