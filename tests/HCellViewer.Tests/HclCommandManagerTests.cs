using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Hcl;
using Hcl.Updater;
using Shared.Tests;
using Talretec.Frame;
using Xunit;

namespace HCellViewer.Tests
{
    /// <summary>
    /// The app's command manager gives each command the engine action its UX XML element
    /// carries, and through the updater map the action of the updater it shares. The frame
    /// engine holds the commands; here it holds them without a window.
    /// </summary>
    public class HclCommandManagerTests
    {
        private static HclCommand Command(string name, string updater, string outerXml)
        {
            HclCommand command = HclCommand.Create(name);
            command.Updater = updater;
            command.OuterXml = outerXml;
            return command;
        }

        private static void InitCommands(params HclCommand[] declared)
        {
            Dictionary<string, Talretec.Controls.Command> commands = new Dictionary<string, Talretec.Controls.Command>();
            foreach (HclCommand command in declared)
            {
                commands.Add(command.Name, command);
            }
            CommandManager commandManager = AppCommands.CommandManagerHolding(commands);
            FrameEngine frameEngine = (FrameEngine)FormatterServices.GetUninitializedObject(typeof(HclFrameEngine));
            AppCommands.SetField(typeof(FrameEngine), frameEngine, "CommandManager", commandManager);

            new HclCommandManager(frameEngine).InitCommands();
        }

        [Fact]
        public void CommandsSharingAnUpdaterTakeTheActionOfTheOneThatCarriesIt()
        {
            HclCommand bold = Command("TestBold", "TestBoldUpdater",
                "<Command name=\"TestBold\" actionId=\"0x8001\" updateFlag=\"4\" setId=\"12\" dlg=\"test_dlg.xml\" focusToMain=\"false\" />");
            HclCommand boldMenu = Command("TestBoldMenu", "TestBoldUpdater", "<Command name=\"TestBoldMenu\" />");
            HclCommand plain = Command("TestPlain", "TestPlainUpdater", "<Command name=\"TestPlain\" />");

            InitCommands(bold, boldMenu, plain);

            Assert.Equal(0x8001, bold.ActionId);
            Assert.Equal(4, bold.UpdateFlag);
            Assert.Equal(12, bold.ParameterSetId);
            Assert.Equal("test_dlg.xml", bold.DlgName);
            Assert.False(bold.IsFocusToMain);
            Assert.Equal(new KeyValuePair<int, int>(0x8001, 4), HclUpdaterMap.map["TestBoldUpdater"]);

            Assert.Equal(0x8001, boldMenu.ActionId);
            Assert.Equal(4, boldMenu.UpdateFlag);
            Assert.True(boldMenu.IsFocusToMain);

            // without an action of its own or of its updater, a command runs no engine action
            Assert.Equal(-1, plain.ActionId);
            Assert.False(HclUpdaterMap.map.ContainsKey("TestPlainUpdater"));
        }

        [Fact]
        public void EveryShippedCommandWithoutAnActorClassRunsAnEngineActionOfItsOwn()
        {
            // the factory looks in the app, then in the framework
            HashSet<string> classes = AppCommands.AppTypeNames(typeof(HclCommand).Assembly);
            classes.UnionWith(AppCommands.AppTypeNames(typeof(Talretec.Controls.ActorFactory).Assembly));
            List<XElement> declared = AppCommands.DeclaredCommands("HCellViewer");
            HclCommand[] commands = declared
                .Select(e => Command((string)e.Attribute("name"), (string)e.Attribute("updater") ?? (string)e.Attribute("name") + "Updater", e.ToString()))
                .ToArray();

            InitCommands(commands);

            // the default actor runs the command's action; without one it would do nothing
            HclCommand[] defaultActor = commands.Where(c => !classes.Contains(c.Name + "Actor")).ToArray();
            Assert.NotEmpty(defaultActor);
            Assert.All(defaultActor, c => Assert.True(c.ActionId > 0, c.Name));
            // each action is declared once; the commands naming another's updater share it
            int[] actions = declared.Select(e => (int?)e.Attribute("actionId")).Where(a => a != null).Select(a => a.Value).ToArray();
            Assert.Equal(actions.Length, actions.Distinct().Count());
        }
    }
}
