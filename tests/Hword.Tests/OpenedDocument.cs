using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BriraTor;
using BrineVo;
using HwordAppModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// A text file opened as HwordViewerFrame opens it: a frame of the app, a document opened into
    /// it (read-only, as every viewer document is) and a view with its marker made active.
    /// </summary>
    sealed class OpenedDocument : IDisposable
    {
        public readonly string Path;
        public readonly HwordAppProxy App;
        public readonly HwordFrameProxy Frame;
        public readonly HwordDocProxy Doc;
        public readonly HwordViewProxy View;

        public OpenedDocument(string text, IOfficeFrameworkSiteCli framework = null)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "HwordTests_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(Path, text);
            App = new HwordAppProxy(framework ?? new FrameworkSite().Site, null, null, null, null, null);
            Frame = App.CreateNewFrame();
            Doc = HwordDocumentManagerProxy.GetInst().CreateDocumentProxy();
            Doc.AddFrame(Frame);
            Assert.True(Doc.Open(Frame, Path, "", 0, 0));
            Doc.SetReadOnlyMode(true);
            Frame.SetDocument(Doc);
            View = new HwordViewProxy(Frame, Doc);
            Frame.SetActiveView(View);
        }

        public HwordMarkerProxy Marker
        {
            get { return View.GetMarker(); }
        }

        /// <summary>Lines "line 1" ... "line n", 40 to a page in the engine.</summary>
        public static string Lines(int n)
        {
            string[] lines = new string[n];
            for (int i = 0; i < n; i++)
                lines[i] = "line " + (i + 1);
            return string.Join("\n", lines);
        }

        /// <summary>Runs an engine action on the view's marker, as HwordFrame.CreateAction makes it.</summary>
        public bool Run(int actionId, TalretecParameterSet set)
        {
            using (TalretecAction action = HwordActionManager.GetInstance().CreateAction(Marker, View, Doc, (uint)actionId))
                return action.Execute(set);
        }

        public void Dispose()
        {
            View.Dispose();
            App.DestroyFrame(Frame);
            HwordDocumentManagerProxy.GetInst().RemoveDocument(Doc);
            File.Delete(Path);
        }
    }

    /// <summary>The app's office framework as the engine calls it; it keeps the files put in the recent list.</summary>
    sealed class FrameworkSite : RealProxy
    {
        public readonly List<string> RecentFiles = new List<string>();

        public FrameworkSite() : base(typeof(IOfficeFrameworkSiteCli)) { }

        public IOfficeFrameworkSiteCli Site
        {
            get { return (IOfficeFrameworkSiteCli)GetTransparentProxy(); }
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (call.MethodName == "AddRecentFile")
                RecentFiles.Add((string)call.Args[0]);
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }
}
