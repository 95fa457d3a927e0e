// Test set-up shared by the apps' tests of their UX XML and command managers (linked into their projects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Talretec.Controls;
using Talretec.Frame;

namespace Shared.Tests
{
    /// <summary>
    /// The commands an app's UX XML (UxXml/Drameza2016/&lt;App&gt;/, copied to the output) declares, the
    /// actors and updaters they reach, and a frame engine holding them without a window.
    /// </summary>
    internal static class AppCommands
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static string UxXmlFolder(string appName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", appName);
        }

        /// <summary>The Command elements of &lt;App&gt;_commands*.xml (the commands and the delay-loaded ones).</summary>
        public static List<XElement> DeclaredCommands(string appName)
        {
            return Directory.GetFiles(UxXmlFolder(appName), appName + "_commands*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("Command"))
                .ToList();
        }

        public static HashSet<string> DeclaredCommandNames(string appName)
        {
            return new HashSet<string>(DeclaredCommands(appName).Select(c => (string)c.Attribute("name")));
        }

        /// <summary>Each declared command by name, made by the app's command factory.</summary>
        public static Dictionary<string, Command> CreateDeclaredCommands(string appName, Func<string, Command> create)
        {
            return DeclaredCommandNames(appName).ToDictionary(n => n, create);
        }

        /// <summary>The command names the widgets of &lt;App&gt;_frame.xml and &lt;App&gt;_context_menus.xml carry.</summary>
        public static List<string> FrameCommandNames(string appName)
        {
            return new[] { appName + "_frame.xml", appName + "_context_menus.xml" }
                .SelectMany(f => XDocument.Load(Path.Combine(UxXmlFolder(appName), f)).Descendants())
                .Select(e => (string)e.Attribute("command"))
                .Where(c => c != null)
                .ToList();
        }

        /// <summary>The types of the app's assembly that load here (those needing WPF do not).</summary>
        public static IEnumerable<Type> AppTypes(Assembly app)
        {
            try
            {
                return app.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// The names of the app's classes: those that load here, and those whose loading failed
        /// (they need WPF), as the loader names them.
        /// </summary>
        public static HashSet<string> AppTypeNames(Assembly app)
        {
            HashSet<string> names = new HashSet<string>();
            try
            {
                foreach (Type t in app.GetTypes())
                    names.Add(t.Name);
            }
            catch (ReflectionTypeLoadException e)
            {
                foreach (Type t in e.Types.Where(t => t != null))
                    names.Add(t.Name);
                foreach (TypeLoadException failed in e.LoaderExceptions.OfType<TypeLoadException>())
                    if (!string.IsNullOrEmpty(failed.TypeName))
                        names.Add(failed.TypeName.Substring(failed.TypeName.LastIndexOf('.') + 1));
            }
            return names;
        }

        /// <summary>
        /// The app's actor and updater classes (IActor named *Actor, IUpdater named *Updater), skipping
        /// abstract ones and names starting with one of excludedPrefixes. A class whose base chain
        /// cannot load here (it needs WPF) counts by its name.
        /// </summary>
        public static List<string> ActorAndUpdaterNames(Assembly app, params string[] excludedPrefixes)
        {
            return AppTypes(app)
                .Where(t => !t.IsAbstract && !t.IsInterface && !excludedPrefixes.Any(p => t.Name.StartsWith(p)))
                .Where(t => (t.Name.EndsWith("Actor") && Is(typeof(IActor), t)) ||
                            (t.Name.EndsWith("Updater") && Is(typeof(IUpdater), t)))
                .Select(t => t.Name)
                .ToList();
        }

        private static bool Is(Type baseType, Type t)
        {
            try
            {
                return baseType.IsAssignableFrom(t);
            }
            catch (TypeLoadException)
            {
                return true;
            }
        }

        /// <summary>
        /// Those of ActorAndUpdaterNames that no declared command reaches: a command runs the actor and
        /// updater its "actor" and "updater" attributes name, or else those named after it ("X" runs
        /// "XActor" and "XUpdater").
        /// </summary>
        public static List<string> UnreachedActorsAndUpdaters(string appName, Assembly app, params string[] excludedPrefixes)
        {
            HashSet<string> reached = new HashSet<string>(DeclaredCommands(appName).SelectMany(c => new[]
            {
                (string)c.Attribute("actor") ?? (string)c.Attribute("name") + "Actor",
                (string)c.Attribute("updater") ?? (string)c.Attribute("name") + "Updater",
            }));
            return ActorAndUpdaterNames(app, excludedPrefixes).Where(n => !reached.Contains(n)).ToList();
        }

        /// <summary>Sets a field, or an auto-property's backing field, declared on type or a base of it.</summary>
        public static void SetField(Type type, object target, string name, object value)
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

        /// <summary>The framework's command manager holding these commands, the delay-loaded ones included.</summary>
        public static CommandManager CommandManagerHolding(Dictionary<string, Command> commands)
        {
            CommandManager commandManager = new CommandManager(null);
            SetField(typeof(CommandManager), commandManager, "commands", commands);
            SetField(typeof(CommandManager), commandManager, "isLoadedDelayCommands", true);
            return commandManager;
        }

        /// <summary>
        /// The app's command manager set on a framework command manager holding the commands, its
        /// commands and delay commands initialised, with the app's instance (appType's s_Instance) on a
        /// frame engine of frameEngineType holding that command manager.
        /// </summary>
        public static T InitAppCommandManager<T>(Dictionary<string, Command> commands, Type frameEngineType, Type appType)
            where T : IAppCommandManager, new()
        {
            CommandManager commandManager = CommandManagerHolding(commands);

            object frameEngine = FormatterServices.GetUninitializedObject(frameEngineType);
            SetField(frameEngineType, frameEngine, "CommandManager", commandManager);
            object app = FormatterServices.GetUninitializedObject(appType);
            SetField(appType, app, "FrameEngine", frameEngine);
            SetField(appType, null, "s_Instance", app);

            T appCommandManager = new T();
            commandManager.AppCommandManager = appCommandManager;
            appCommandManager.InitCommands();
            appCommandManager.InitDelayCommands();
            return appCommandManager;
        }
    }
}
