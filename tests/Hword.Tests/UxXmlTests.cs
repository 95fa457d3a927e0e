using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Hword.Actor;
using Talretec.Controls;
using Xunit;

namespace Hword.Tests
{
    public class UxXmlTests
    {
        private static List<XElement> DeclaredCommands()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "HwordViewer");
            return Directory.GetFiles(dir, "HwordViewer_commands*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("Command")).ToList();
        }

        private static IEnumerable<Type> AppTypes()
        {
            try
            {
                return typeof(HwordActorFactory).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// A command runs the actor and updater named after it ("X" runs "XActor" and "XUpdater")
        /// unless it names another: an actor or updater no declared command reaches never runs.
        /// </summary>
        [Fact]
        public void EveryActorAndUpdaterOfTheViewerIsReachedByADeclaredCommand()
        {
            List<XElement> commands = DeclaredCommands();
            HashSet<string> reached = new HashSet<string>(commands.SelectMany(c => new[]
            {
                (string)c.Attribute("actor") ?? (string)c.Attribute("name") + "Actor",
                (string)c.Attribute("updater") ?? (string)c.Attribute("name") + "Updater",
            }));

            List<string> missing = new List<string>();
            foreach (Type t in AppTypes())
            {
                if (t.IsAbstract || t.IsInterface || t.Name.StartsWith("Hword") || t.Name.StartsWith("Collapse") || t.Name.StartsWith("ObjectProperty"))
                    continue;
                if (!t.Name.EndsWith("Actor") && !t.Name.EndsWith("Updater"))
                    continue;
                bool isActor = typeof(IActor).IsAssignableFrom(t) && t.Name.EndsWith("Actor");
                bool isUpdater = typeof(IUpdater).IsAssignableFrom(t) && t.Name.EndsWith("Updater");
                if ((isActor || isUpdater) && !reached.Contains(t.Name))
                    missing.Add(t.Name);
            }
            Assert.Empty(missing);
        }

        /// <summary>
        /// An actor named in the UX XML that the factory cannot find falls back silently to the
        /// plain engine actor, which runs nothing for a command without an engine action. (Without
        /// WPF the factory cannot load the dialog actors: those count when the app defines them.)
        /// </summary>
        [Fact]
        public void EveryActorTheUxXmlNamesExists()
        {
            HwordActorFactory factory = new HwordActorFactory();
            HashSet<string> appTypes = new HashSet<string>(AppTypes().Select(t => t.Name));
            string[] unknown = DeclaredCommands()
                .Select(c => (string)c.Attribute("actor"))
                .Where(a => a != null && factory.Create(a).GetType().Name != a && !appTypes.Contains(a))
                .ToArray();
            Assert.Empty(unknown);
        }
    }
}
