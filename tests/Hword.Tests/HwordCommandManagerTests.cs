using System.Collections.Generic;
using HwordAppModule;
using Shared.Tests;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The app's command manager gives each declared command its engine action and flags, and ORs in
    /// the engine's own flags (InitActorFlag). A command runs in a viewer's document, which is always
    /// read-only, only with 0x20000004, and with the licence expired only with 0x20000020
    /// (HwordUpdater.PreEnabled).
    /// </summary>
    public class HwordCommandManagerTests
    {
        const uint ReadOnlyAllowed = 0x20000004, LicenceFree = 0x20000020;

        static Dictionary<string, Talretec.Controls.Command> InitCommands(out HwordCommandManager manager)
        {
            Dictionary<string, Talretec.Controls.Command> commands = AppCommands.CreateDeclaredCommands("HwordViewer", new HwordCommandFactory().Create);
            manager = AppCommands.InitAppCommandManager<HwordCommandManager>(commands, typeof(HwordFrameEngine), typeof(HwordApp));
            return commands;
        }

        static uint FlagsEx(Dictionary<string, Talretec.Controls.Command> commands, string name)
        {
            return ((HwordCommand)commands[name]).ActorFlagsEx;
        }

        [Fact]
        public void ViewTogglesCaretAndPageMovesRunInAReadOnlyDocumentButStayBehindTheLicence()
        {
            Dictionary<string, Talretec.Controls.Command> commands = InitCommands(out HwordCommandManager manager);

            // the app gives the view toggles, and the engine the moves, the read-only bit; the
            // licence-free bit is not the first commit's for these commands, so with the licence
            // expired PreEnabled keeps them off
            foreach (string name in new[] { "HorizRuler", "VertRuler", "HorizScrollBar", "VertScrollBar", "ToggleStatusBar", "ToggleGrid",
                "SplitScreenHoriz", "SplitScreenVert", "SplitScreenAll", "SplitScreenNone", "PreviewPrintOption", "PreviewComment",
                "PreviewDrawingObject", "PreviewPictureObject", "PreviewTextMarkerColor",
                "NavigateNextPage", "NavigateSelDown", "NavigateDocumentEnd", "MovePageDown", "MovePageLast", "SBPanePageInfo", "SBPaneWordCount" })
                Assert.Equal(ReadOnlyAllowed, FlagsEx(commands, name) & (ReadOnlyAllowed | LicenceFree));
            // the grid is the engine's: its actor runs the command's action
            Assert.True(((HwordCommand)commands["ToggleGrid"]).ActionId > 0);

            // behind the licence check, the plain engine actor runs the command's action on the active frame's marker
            using (OpenedDocument opened = new OpenedDocument(OpenedDocument.Lines(100)))
            {
                HwordActionManager actions = HwordActionManager.GetInstance();
                Assert.True(actions.ExecuteAction(opened.Marker, opened.View, opened.Doc, (uint)((HwordCommand)commands["MovePageLast"]).ActionId));
                Assert.Equal(2, opened.Marker.GetCurrentPage());
                Assert.True(actions.ExecuteAction(opened.Marker, opened.View, opened.Doc, (uint)((HwordCommand)commands["MovePageUp"]).ActionId));
                Assert.Equal(1, opened.Marker.GetCurrentPage());
                Assert.True(actions.ExecuteAction(opened.Marker, opened.View, opened.Doc, (uint)((HwordCommand)commands["NavigatePrevPage"]).ActionId));
                Assert.Equal(0, opened.Marker.GetCurrentPage());
            }
        }

        /// <summary>
        /// The engine asks the app to run, modify or execute an action by its id (HwordOfficeFramework
        /// .Run): the PDF import's id must not reach another command.
        /// </summary>
        [Fact]
        public void ThePdfImportsActionIdReachesNoCommand()
        {
            Dictionary<string, Talretec.Controls.Command> commands = InitCommands(out HwordCommandManager manager);

            Assert.Null(manager.GetCommand((int)ActionID.FILE_OPEN_PDF));
            Assert.Same(commands["Exit"], manager.GetCommand(((HwordCommand)commands["Exit"]).ActionId));
        }
    }
}
