using System.Collections.Generic;
using Hsl;
using Hsl.Define;
using Shared.Tests;
using Xunit;

namespace MelvaNorViewer.Tests
{
    /// <summary>
    /// The app's command manager gives each command the UX XML declares its engine action. The
    /// frame engine holds the commands; here it holds the declared ones without a window.
    /// </summary>
    public class HslCommandManagerTests
    {
        [Fact]
        public void DeclaredCommandsRunTheirEngineActions()
        {
            Dictionary<string, Talretec.Controls.Command> commands = AppCommands.CreateDeclaredCommands("MelvaNorViewer", new HslCommandFactory().Create);
            HslCommandManager manager = AppCommands.InitAppCommandManager<HslCommandManager>(commands, typeof(HslFrameEngine), typeof(HslApp));

            HslCommand open = (HslCommand)commands["OpenDlg"];
            Assert.Equal(ActionDefID.OPENDOCUMENT_DIALOG, open.ActionId);
            Assert.Equal(ActionDefID.OPENDOCUMENT_DIALOG, ((HslCommand)commands["RecentFile"]).ActionId);

            HslCommand print = (HslCommand)commands["PrintDlg"];
            Assert.Equal("PrintDlg_MelvaNor", print.DlgName);
            Assert.True(print.IsCheckLayout);

            // exit needs no document, so it skips the layout check
            HslCommand exit = (HslCommand)commands["Exit"];
            Assert.Equal(HslAID.HSLAID_EXIT_APP, exit.ActionId);
            Assert.False(exit.IsCheckLayout);

            // a command without an engine action is found by name only
            Assert.Equal(-1, ((HslCommand)commands["OpenToEditMode"]).ActionId);
            Assert.Same(exit, manager.GetCommand(HslAID.HSLAID_EXIT_APP));
            // the viewer maps no command to saving
            Assert.Null(manager.GetCommand(HslAID.HSLAID_SAVE_DOCUMENT));
        }
    }
}
