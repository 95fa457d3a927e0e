using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Hsl;
using Hsl.Define;
using Talretec.Frame;
using Xunit;

namespace MelvaNorViewer.Tests
{
    /// <summary>
    /// The app's command manager gives each command the UX XML declares its engine action. The
    /// frame engine holds the commands; here it holds the declared ones without a window.
    /// </summary>
    public class HslCommandManagerTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        private static Dictionary<string, Talretec.Controls.Command> DeclaredCommands()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "MelvaNorViewer");
            HslCommandFactory factory = new HslCommandFactory();
            return Directory.GetFiles(dir, "MelvaNorViewer_commands*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("Command"))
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

        private static HslCommandManager InitCommands(Dictionary<string, Talretec.Controls.Command> commands)
        {
            CommandManager commandManager = new CommandManager(null);
            Set(typeof(CommandManager), commandManager, "commands", commands);
            Set(typeof(CommandManager), commandManager, "isLoadedDelayCommands", true);

            object frameEngine = FormatterServices.GetUninitializedObject(typeof(HslFrameEngine));
            Set(typeof(HslFrameEngine), frameEngine, "CommandManager", commandManager);
            object app = FormatterServices.GetUninitializedObject(typeof(HslApp));
            Set(typeof(HslApp), app, "FrameEngine", frameEngine);
            Set(typeof(HslApp), null, "s_Instance", app);

            HslCommandManager appCommandManager = new HslCommandManager();
            commandManager.AppCommandManager = appCommandManager;
            appCommandManager.InitCommands();
            appCommandManager.InitDelayCommands();
            return appCommandManager;
        }

        [Fact]
        public void DeclaredCommandsRunTheirEngineActions()
        {
            Dictionary<string, Talretec.Controls.Command> commands = DeclaredCommands();
            HslCommandManager manager = InitCommands(commands);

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
