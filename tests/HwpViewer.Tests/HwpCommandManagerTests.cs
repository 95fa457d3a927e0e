using System.Collections.Generic;
using System.Linq;
using Hwp;
using Shared.Tests;
using Xunit;

namespace HwpViewer.Tests
{
    /// <summary>
    /// The app's command manager gives each command the UX XML declares its engine action. The
    /// frame engine holds the commands; here it holds the declared ones without a window.
    /// </summary>
    public class HwpCommandManagerTests
    {
        [Fact]
        public void DeclaredCommandsRunTheirEngineActions()
        {
            Dictionary<string, Talretec.Controls.Command> commands = AppCommands.CreateDeclaredCommands("HwpViewer", new HwpCommandFactory().Create);
            HwpCommandManager manager = AppCommands.InitAppCommandManager<HwpCommandManager>(commands, typeof(HwpFrameEngine), typeof(HwpApp));

            HwpCommand open = (HwpCommand)commands["OpenDlg"];
            Assert.Equal(53280, open.ActionId);
            Assert.Equal("HWPAID_FILE_OPEN", open.SubStringKey);
            Assert.Equal(1, open.ActorFlag);

            // the zoom buttons send update flag 36 and check none
            HwpCommand zoomInc = (HwpCommand)commands["ZoomInc"];
            Assert.Equal(53633, zoomInc.ActionId);
            Assert.Equal(36, zoomInc.SendingUpdatFlag);
            Assert.Equal(-1, zoomInc.UpdateFlag);

            // the nameless entries before them are skipped; the named ones still get the action
            Assert.Equal(23346, ((HwpCommand)commands["ArrangeWindowsHoriz"]).ActionId);
            Assert.Equal(54163, ((HwpCommand)commands["SplitScreenHoriz"]).ActionId);

            // a command without an engine action is found by name only
            Assert.Equal(-1, ((HwpCommand)commands["WindowList"]).ActionId);
            Assert.Equal(-1, HwpCommandManager.GetActionId("StatusBarZoomInc"));
            Assert.Equal(-1, HwpCommandManager.GetActionId("NoSuchCommand"));

            Assert.Same(commands["Exit"], manager.GetCommand(53456));
            Assert.Equal(53456, HwpCommandManager.GetActionId("Exit"));
            Assert.Null(manager.GetCommand(99999));
        }

        /// <summary>
        /// The commands the manager's lists do not name take their engine action from the command
        /// table, so every command whose actor runs its action (HwpActor and the actors the engine
        /// hands back to the app) has one; the action the app implements is found under its command.
        /// </summary>
        [Fact]
        public void EveryCommandRunningItsEngineActionHasOneFromTheListsOrTheTable()
        {
            Dictionary<string, Talretec.Controls.Command> commands = new Dictionary<string, Talretec.Controls.Command>();
            foreach (System.Xml.Linq.XElement element in AppCommands.DeclaredCommands("HwpViewer"))
            {
                HwpCommand command = HwpCommand.Create((string)element.Attribute("name"));
                command.OuterXml = element.ToString();
                commands.Add(command.Name, command);
            }
            HwpCommandManager manager = AppCommands.InitAppCommandManager<HwpCommandManager>(commands, typeof(HwpFrameEngine), typeof(HwpApp));

            Assert.Equal(53248, ((HwpCommand)commands["New"]).ActionId);
            Assert.Equal(53281, ((HwpCommand)commands["OpenMru"]).ActionId);
            Assert.Equal(53280, ((HwpCommand)commands["OpenDlg"]).ActionId);
            Hwp.Actor.HwpActorFactory actors = new Hwp.Actor.HwpActorFactory();
            // (an actor is made only for a command without action: a dialog actor's needs WPF)
            Assert.Empty(commands.Values.Cast<HwpCommand>().Where(c => c.ActionId <= 0 && actors.Create(c.Name + "Actor") is Hwp.Actor.HwpActor).Select(c => c.Name));
            // full screen shares its action with the status bar's field, whose actor is not the app's implementation
            Assert.Same(commands["FullScreen"], manager.GetCommand(54048));
        }

        [Fact]
        public void RightsAreNotAskedWithoutAFrameOrForAForeignCommand()
        {
            Dictionary<string, Talretec.Controls.Command> commands = AppCommands.CreateDeclaredCommands("HwpViewer", new HwpCommandFactory().Create);
            HwpCommandManager manager = AppCommands.InitAppCommandManager<HwpCommandManager>(commands, typeof(HwpFrameEngine), typeof(HwpApp));

            Assert.False(manager.CheckExecute(commands["PrintDlg"], null));
            Assert.False(manager.CheckEnable(new Talretec.Controls.Command(), 0, null));
            Assert.False(manager.CheckInsertEnabled(string.Empty));
        }
    }
}
