using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using BrineVo;
using BriraTor;
using HwpAppModule;
using HwpDialogModule;
using HwpEngineWrapper;
using Shared.Tests;
using XControl;
using Xunit;
using WinForms = System.Windows.Forms;

namespace HwpViewer.Tests
{
    /// <summary>
    /// The viewer's jobs as the wrapper hands them to the engine (its stand-in here), on a text
    /// file of 100 lines opened into a frame's view: the actions the app's commands run and the
    /// app's sites the engine calls back. The app's frame, actors and dialogs need WPF, so its
    /// framework and frame sites and its dialogs are recording ones.
    /// </summary>
    public class EngineJobTests : IDisposable
    {
        const int OpenDlg = 53280, PrintDlg = 33024, DocInfoDlg = 32848, FindDlg = 33792, RepeatFind = 33824, ReverseFind = 33825;
        const int GotoNextPage = 54546, GotoLastPage = 54547, ZoomInc = 53633, ZoomWidth = 34563, Copy = 33937, SelectAll = 33968;

        readonly string path = Path.Combine(Path.GetTempPath(), "EngineJobTests_" + Guid.NewGuid().ToString("N") + ".txt");
        readonly RecordingSite site = new RecordingSite(typeof(IOfficeFrameworkSiteCli));
        readonly RecordingSite frameSite = new RecordingSite(typeof(IHwpFrameSiteCli));
        readonly HwpFrameProxy frame;
        readonly HwpAppDocProxy doc;
        readonly HwpAppViewProxy view;

        public EngineJobTests()
        {
            // lines 10, 55 and 100 hold the word looked for
            File.WriteAllLines(path, Enumerable.Range(1, 100).Select(i => i % 45 == 10 ? "line " + i + " holds the needle" : "line " + i));
            HwpAppProxy.GetInstance().CreateInstance(null, (IOfficeFrameworkSiteCli)site.GetTransparentProxy(), null, null, null, null);
            frame = new HwpFrameProxy((IHwpFrameSiteCli)frameSite.GetTransparentProxy());
            frame.NotifyFrameCreated();
            doc = new HwpAppDocProxy(frame);
            doc.InitAppDoc();
            view = new HwpAppViewProxy(doc);
            view.Create(frame, IntPtr.Zero);
            frame.SetActiveView(view);
        }

        public void Dispose()
        {
            view.Dispose();
            doc.Dispose();
            frame.Dispose();
            File.Delete(path);
        }

        uint Page()
        {
            return view.GetMarker().GetPrintPageNumber();
        }

        [Fact]
        public void ALocalFileConnectsAndOpensReadOnlyIntoTheAppsRecentList()
        {
            VfsConnecterProxy connecter = new VfsConnecterProxy();
            Assert.Equal(1, connecter.ConnectPath(path));
            Assert.Equal(0, connecter.ConnectPath(path + ".missing"));

            Assert.True(doc.OpenDocument(path, 0));
            Assert.True(Hwp.HwpFrameUtil.HWPDOC_IS_READONLY(doc.GetDocFlags()));
            Assert.Equal(new[] { "AddRecentFile " + path }, site.Calls);
        }

        [Fact]
        public void AnActionTheAppTakesRunsThroughTheSitesDefaultsDialogAndExecute()
        {
            doc.OpenDocument(path, 0);
            site.Calls.Clear();
            site.TakenAction = OpenDlg;

            Assert.True(frame.DoAction(OpenDlg));
            Assert.Equal(new[] { "GetDefault " + OpenDlg, "Modify " + OpenDlg, "Execute " + OpenDlg + " chosen.hwp" }, site.Calls);

            // cancelled in the app's dialog: nothing runs
            site.Calls.Clear();
            site.ModifyAnswer = 2;
            Assert.False(frame.DoAction(OpenDlg));
            Assert.Equal(new[] { "GetDefault " + OpenDlg, "Modify " + OpenDlg }, site.Calls);

            // an action the app does not take is the engine's own
            site.Calls.Clear();
            Assert.True(frame.DoAction(GotoNextPage));
            Assert.Equal(new[] { "GetDefault " + GotoNextPage }, site.Calls);
            Assert.Equal(2u, Page());
        }

        [Fact]
        public void PageMovesAndGoToFollowTheDocumentsPages()
        {
            doc.OpenDocument(path, 0);
            Assert.True(frame.DoAction(GotoNextPage));
            Assert.Equal(2u, Page());
            Assert.True(frame.DoAction(GotoLastPage));
            Assert.Equal(3u, Page());
            Assert.False(frame.DoAction(GotoNextPage));
            Assert.Equal("Page 3/3", HwpEngine.IndicatorText(HwpEngine.IndicatorPageInfo));

            // go to, as the status bar's page field runs it: the defaults, then the page chosen
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(33840);
            HwpActionManager.GetInstance().CreateAction(action, context);
            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            Assert.True(action.GetDefault(context, set));
            Assert.Equal(3, set.GetUInt((int)HwpEngine.ItemGotoNumber));
            set.SetUInt((int)HwpEngine.ItemGotoNumber, 6, 2);
            Assert.True(action.Execute(context, set));
            Assert.Equal(2u, Page());
            set.SetUInt((int)HwpEngine.ItemGotoNumber, 6, 4);
            Assert.False(action.Execute(context, set));
            set.Dispose();
            action.Dispose();
            context.Dispose();
        }

        [Fact]
        public void GoToTakesThePageChosenInTheEnginesDialog()
        {
            doc.OpenDocument(path, 0);
            // the status bar's page field: the page chosen in the engine's go-to dialog, confirmed
            Assert.True(AnswerGotoDlg(3, new PageInfoActor().Run));
            Assert.Equal(3u, Page());

            // the GotoDlg command runs the bare action: the engine's defaults and the same dialog
            Assert.True(AnswerGotoDlg(2, () => frame.DoAction(33840)));
            Assert.Equal(2u, Page());
        }

        /// <summary>Runs run while a timer sets page in the dialog it opens and presses OK.</summary>
        static bool AnswerGotoDlg(int page, Func<bool> run)
        {
            return ModalForm.Answer(run, form =>
            {
                form.Controls.OfType<WinForms.NumericUpDown>().Single().Value = page;
                form.Controls.OfType<WinForms.Button>().Single(b => b.DialogResult == WinForms.DialogResult.OK).PerformClick();
            });
        }

        [Fact]
        public void ZoomStepsFitsAndTakesTheViewOptionsRatioShownInTheViewSettings()
        {
            doc.OpenDocument(path, 0);
            view.OnResized(794, 600);
            Assert.True(frame.DoAction(ZoomInc));
            Assert.Equal(110, view.GetHwpView().GetZoomRatio());
            Assert.True(frame.DoAction(ZoomWidth));
            Assert.Equal((uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_SCROLLBAR, view.GetHwpView().GetZoomType());
            Assert.Equal(100, view.GetHwpView().GetZoomRatio());

            // the status-bar slider's ratio in the view options
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(34560);
            HwpActionManager.GetInstance().CreateAction(action, context);
            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.ViewOptions);
            action.GetDefault(context, set);
            set.SetUInt(ParameterItemID.ViewOptions_ZoomType, 6, 0);
            set.SetUInt(ParameterItemID.ViewOptions_ZoomRatio, 9, 150);
            Assert.True(action.Execute(context, set));
            Assert.Equal(150, view.GetHwpView().GetZoomRatio());

            // the ZoomDlg command: the common zoom dialog (WPF) shows the view's zoom; OK at 75%
            // zooms by that ratio, also from a fitted zoom
            Assert.True(frame.DoAction(ZoomWidth));
            action.GetDefault(context, set);
            Hwp.Actor.ZoomSetConverter converter = new Hwp.Actor.ZoomSetConverter();
            TalretecParameterSet dlgSet = converter.ToDlgSet(set);
            Assert.Equal(100f, dlgSet.GetFloat(1));
            dlgSet.SetFloat(1, 10, 75);
            set.Merge(converter.ToEngineSet(dlgSet));
            Assert.True(action.Execute(context, set));
            dlgSet.Dispose();
            set.Dispose();
            action.Dispose();
            context.Dispose();

            TalretecParameterSet settings = new TalretecParameterSet(ParameterSetID.HPARAMETER_VIEWSETTING);
            view.GetHwpView().GetProperties(settings);
            Assert.Equal(75, settings.GetUInt(16388));
            Assert.Equal(0, settings.GetUInt(16387));
            settings.Dispose();
        }

        [Fact]
        public void PageMovesAndZoomTellTheFrameToUpdateItsStatusBar()
        {
            doc.OpenDocument(path, 0);
            frameSite.Calls.Clear();
            Assert.True(frame.DoAction(GotoNextPage));
            Assert.Equal(new[] { "OnUpdateUI 32" }, frameSite.Calls);
            Assert.Equal("Page 2/3", HwpEngine.IndicatorText(HwpEngine.IndicatorPageInfo));
            frameSite.Calls.Clear();
            Assert.True(frame.DoAction(ZoomInc));
            Assert.Equal(new[] { "OnUpdateUI 4" }, frameSite.Calls);
        }

        [Fact]
        public void TheFramesUpdateFindsTheEngineIdleAfterAPageMove()
        {
            // HwpFrame.Update, HwpViewerFrame.Update and HwpUpdater.Update go on only while the
            // app's IsCrtBusy is -1 (the app here is one without its frame engine, which needs WPF)
            AppCommands.SetField(typeof(Hwp.HwpApp), null, "s_Instance", FormatterServices.GetUninitializedObject(typeof(Hwp.HwpApp)));
            doc.OpenDocument(path, 0);
            Assert.True(frame.DoAction(GotoNextPage));
            Assert.Equal(-1, Hwp.HwpApp.Instance.IsCrtBusy());
        }

        [Fact]
        public void SelectAllThenCopyPutsTheDocumentsTextOnTheClipboard()
        {
            doc.OpenDocument(path, 0);
            Assert.False(frame.DoAction(Copy));
            Assert.True(frame.DoAction(SelectAll));
            Assert.True(frame.DoAction(Copy));
            Assert.Equal(File.ReadAllText(path), WinForms.Clipboard.GetText());
        }

        [Fact]
        public void FindSelectsTheMatchesOfTheTextTypedInTurn()
        {
            doc.OpenDocument(path, 0);
            // as the frame's search box runs it
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext((int)HwpActionID.HAI_QUICKFIND_NEXTTEXT);
            HwpActionManager.GetInstance().CreateAction(action, context);
            TalretecParameterSet set = new TalretecParameterSet((int)HwpParamID.HAID_QUICKFIND_NEXTTEXT);
            action.GetDefault(context, set);
            set.SetString((int)HwpParamID.ustr_StringFind, "NEEDLE");
            Assert.True(action.Execute(context, set));
            set.Dispose();
            action.Dispose();
            context.Dispose();
            Assert.Equal("needle", view.GetMarker().GetSelectedText());
            Assert.Equal(1u, Page());

            // the FindDlg command repeats it
            Assert.True(frame.DoAction(FindDlg));
            Assert.Equal(2u, Page());
            Assert.True(frame.DoAction(RepeatFind));
            Assert.True(frame.DoAction(RepeatFind));
            Assert.Equal(1u, Page());
            Assert.True(frame.DoAction(ReverseFind));
            Assert.Equal(3u, Page());
        }

        /// <summary>Runs the action with the app's dialogs (a recording agent) handed to the engine.</summary>
        bool DoActionWithDialogs(int actionId, RecordingAgent agent)
        {
            HwpXControlManager manager = new HwpXControlManager();
            manager.AddAgent(agent);
            HwpAppProxy.GetInstance().SetXControlManager(manager);
            try
            {
                return frame.DoAction(actionId);
            }
            finally
            {
                HwpAppProxy.GetInstance().SetXControlManager(null);
            }
        }

        [Fact]
        public unsafe void PrintShowsTheAppsPrintDialogAndPrintsOnlyThePagesChosen()
        {
            doc.OpenDocument(path, 0);
            RecordingAgent agent = new RecordingAgent { Range = "2-3" };
            Assert.True(DoActionWithDialogs(PrintDlg, agent));
            Assert.Equal("PrintSheetDlg", agent.Shown.GetID());
            HwpEngineNative.PrintJob job = HwpEngine.Frame(frame.GetNativeFrame()).PrintJobs.Single();
            Assert.Equal(path, job.FilePath);
            Assert.Equal(new[] { 2, 3, 2 }, new[] { job.FromPage, job.ToPage, job.Pages });

            // a page the document does not have keeps the dialog from closing: nothing is printed
            agent.Range = "4";
            Assert.False(DoActionWithDialogs(PrintDlg, agent));
            Assert.Single(HwpEngine.Frame(frame.GetNativeFrame()).PrintJobs);
        }

        [Fact]
        public void AMetaTagWalkDisposedTwiceFreesItsNativeStateOnce()
        {
            HwpMetatagCli metaTag = new HwpMetatagCli();
            metaTag.InitMetaTag();
            metaTag.Dispose();
            metaTag.Dispose();

            // a walk started again after Dispose gets fresh native state
            string tag = null;
            metaTag.InitMetaTag();
            Assert.False(metaTag.NextMetaTagString(ref tag, null));
            metaTag.Dispose();
        }

        [Fact]
        public void DocumentInfoIsShownInTheAppsDialogFilledWithTheDocumentsCounts()
        {
            doc.OpenDocument(path, 0);
            RecordingAgent agent = new RecordingAgent();
            Assert.True(DoActionWithDialogs(DocInfoDlg, agent));

            Dictionary<int, string> counts = agent.Shown.Statistics;
            Assert.Equal("DocInfoDlg", agent.Shown.GetID());
            Assert.Equal("209", counts[5]);
            Assert.Equal("100", counts[6]);
            Assert.Equal("3", counts[8]);
        }

        /// <summary>The status bar's page-field actor, run without the frame's command (its run needs WPF).</summary>
        sealed class PageInfoActor : Hwp.Actor.StatusBarPageInfoActor
        {
            public bool Run() { return OnRun(null); }
        }

        /// <summary>
        /// An app site as the engine reaches it, recording the calls: the framework site takes one
        /// action, as the app's actors do; the frame site is told to update.
        /// </summary>
        sealed class RecordingSite : RealProxy
        {
            public int TakenAction = -1, ModifyAnswer = 1;
            public readonly List<string> Calls = new List<string>();

            public RecordingSite(Type site) : base(site)
            {
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                object[] args = call.Args;
                Type returns = ((MethodInfo)call.MethodBase).ReturnType;
                object result = returns.IsValueType && returns != typeof(void) ? Activator.CreateInstance(returns) : null;
                switch (call.MethodName)
                {
                    case "AddRecentFile":
                    case "OnUpdateUI":
                        Calls.Add(call.MethodName + " " + args[0]);
                        break;
                    case "GetDefault":
                        Calls.Add("GetDefault " + args[0]);
                        result = (int)args[0] == TakenAction;
                        break;
                    case "Modify":
                        Calls.Add("Modify " + args[0]);
                        ((TalretecParameterSet)args[1]).SetString(1, "chosen.hwp");
                        result = ModifyAnswer;
                        break;
                    case "Execute":
                        Calls.Add("Execute " + args[0] + " " + ((TalretecParameterSet)args[1]).GetString(1));
                        result = true;
                        break;
                }
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The app's dialog agent: its dialog starts (telling the engine), keeps what the engine
        /// fills in, holds Range in its controls and on OK closes when the engine takes its values.
        /// </summary>
        sealed class RecordingAgent : IAgent
        {
            public RecordingDialog Shown;
            public string Range = "";

            public IDialogUI CreateDialogUI(string id, XControlDialogImpl impl)
            {
                return Shown = new RecordingDialog(id, impl, Range);
            }

            public bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result) { return false; }
            public IntPtr GetActiveDialogHandle() { return IntPtr.Zero; }
            public bool IsFrameHandle(IntPtr handle) { return false; }
        }

        sealed class RecordingDialog : IDialogUI
        {
            readonly string id, text;
            readonly XControlDialogImpl impl;
            public readonly Dictionary<int, string> Statistics = new Dictionary<int, string>();

            public RecordingDialog(string id, XControlDialogImpl impl, string text)
            {
                this.id = id;
                this.impl = impl;
                this.text = text;
            }

            public string GetID() { return id; }

            public bool Invoke(string ctrlId, string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
            {
                if (method == "DoModal")
                {
                    impl.Invoke(id, "OnInitDialog");
                    // OK, as Hwp.XControl.Dialog checks it: the engine's UpdateData may refuse the values
                    TalretecParameterSet check = new TalretecParameterSet(0);
                    result.SetInt(1, !impl.Invoke(id, "UpdateData", null, check) || check.GetInt(1) != 0 ? 1 : 0);
                    check.Dispose();
                }
                else if (method == "GetWindowText")
                {
                    result.SetString(1, text);
                }
                else if (method == "UDM_SetStatisticData")
                {
                    for (int i = 2; i <= 10; i++)
                        Statistics[i] = args.GetString(i);
                }
                return true;
            }

            public void OnOkByNative() { }
            public void OnCancelByNative() { }
        }
    }
}
