using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Talretec.Controls;
using Xunit;

namespace HwpViewer.Tests
{
    public class UxXmlTests
    {
        private static HashSet<string> DeclaredCommands()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "HwpViewer");
            return new HashSet<string>(Directory.GetFiles(dir, "HwpViewer_commands*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("Command"))
                .Select(c => (string)c.Attribute("name")));
        }

        private static IEnumerable<Type> AppTypes()
        {
            try
            {
                return typeof(Hwp.Actor.HwpActorFactory).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// A command is found by its name ("X" runs "XActor" and "XUpdater"); an actor or updater
        /// whose command the UX XML does not declare can never run.
        /// </summary>
        [Fact]
        public void EveryActorAndUpdaterOfTheAppHasItsCommandDeclared()
        {
            HashSet<string> declared = DeclaredCommands();
            List<string> missing = new List<string>();
            foreach (Type t in AppTypes())
            {
                if (t.IsAbstract || t.IsInterface || t.Name.StartsWith("Hwp"))
                    continue;
                string suffix = typeof(IActor).IsAssignableFrom(t) ? "Actor" : typeof(IUpdater).IsAssignableFrom(t) ? "Updater" : null;
                if (suffix == null || !t.Name.EndsWith(suffix))
                    continue;
                string command = t.Name.Substring(0, t.Name.Length - suffix.Length);
                if (!declared.Contains(command))
                    missing.Add(t.Name);
            }
            Assert.Empty(missing);
        }

        /// <summary>
        /// The frame's bars, panes and context menus load their widgets by command name; a name
        /// the commands do not declare leaves the widget without actor and updater.
        /// </summary>
        [Fact]
        public void TheFrameAndItsMenusNameOnlyDeclaredCommands()
        {
            HashSet<string> declared = DeclaredCommands();
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "HwpViewer");
            List<string> undeclared = new[] { "HwpViewer_frame.xml", "HwpViewer_context_menus.xml" }
                .SelectMany(f => XDocument.Load(Path.Combine(dir, f)).Descendants())
                .Select(e => (string)e.Attribute("command"))
                .Where(c => c != null && !declared.Contains(c))
                .ToList();
            Assert.Empty(undeclared);
        }
    }
}
