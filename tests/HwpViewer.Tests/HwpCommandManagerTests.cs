using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Hwp;
using Talretec.Frame;
using Xunit;

namespace HwpViewer.Tests
{
    /// <summary>
    /// The app's command manager gives each command the UX XML declares its engine action. The
    /// frame engine holds the commands; here it holds the declared ones without a window.
    /// </summary>
    public class HwpCommandManagerTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        private static Dictionary<string, Talretec.Controls.Command> DeclaredCommands()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "HwpViewer");
            HwpCommandFactory factory = new HwpCommandFactory();
            return new[] { "HwpViewer_commands.xml", "HwpViewer_commands_delay.xml" }
                .SelectMany(f => XDocument.Load(Path.Combine(dir, f)).Root.Elements("Command"))
                .Select(c => (string)c.Attribute("name"))
                .Distinct()
                .ToDictionary(n => n, n => factory.Create(n));
        }

        private static void Set(Type type, object target, string name, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Any) ?? t.GetField("<" + name + ">k__BackingField", Any);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(type.Name, name);
        }

        private static HwpCommandManager InitCommands(Dictionary<string, Talretec.Controls.Command> commands)
        {
            CommandManager commandManager = new CommandManager(null);
            Set(typeof(CommandManager), commandManager, "commands", commands);
            Set(typeof(CommandManager), commandManager, "isLoadedDelayCommands", true);

            object frameEngine = FormatterServices.GetUninitializedObject(typeof(HwpFrameEngine));
            Set(typeof(HwpFrameEngine), frameEngine, "CommandManager", commandManager);
            object app = FormatterServices.GetUninitializedObject(typeof(HwpApp));
            Set(typeof(HwpApp), app, "FrameEngine", frameEngine);
            Set(typeof(HwpApp), null, "s_Instance", app);

            HwpCommandManager appCommandManager = new HwpCommandManager();
            commandManager.AppCommandManager = appCommandManager;
            appCommandManager.InitCommands();
            appCommandManager.InitDelayCommands();
            return appCommandManager;
        }

        [Fact]
        public void DeclaredCommandsRunTheirEngineActions()
        {
            Dictionary<string, Talretec.Controls.Command> commands = DeclaredCommands();
            HwpCommandManager manager = InitCommands(commands);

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

        [Fact]
        public void RightsAreNotAskedWithoutAFrameOrForAForeignCommand()
        {
            Dictionary<string, Talretec.Controls.Command> commands = DeclaredCommands();
            HwpCommandManager manager = InitCommands(commands);

            Assert.False(manager.CheckExecute(commands["PrintDlg"], null));
            Assert.False(manager.CheckEnable(new Talretec.Controls.Command(), 0, null));
            Assert.False(manager.CheckInsertEnabled(string.Empty));
        }
    }
}
