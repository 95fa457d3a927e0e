using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Hsl.Actor;
using Talretec.Controls;
using Xunit;

namespace MelvaNorViewer.Tests
{
    public class UxXmlTests
    {
        private static IEnumerable<Type> AppTypes()
        {
            try
            {
                return typeof(HslActorFactory).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// A command runs the actor and updater named after it ("X" runs "XActor" and "XUpdater"):
        /// an actor or updater that no declared command names never runs.
        /// </summary>
        [Fact]
        public void EveryActorAndUpdaterOfTheViewerIsReachedByADeclaredCommand()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "MelvaNorViewer");
            HashSet<string> reached = new HashSet<string>(Directory.GetFiles(dir, "MelvaNorViewer_commands*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("Command"))
                .SelectMany(c => new[]
                {
                    (string)c.Attribute("actor") ?? (string)c.Attribute("name") + "Actor",
                    (string)c.Attribute("updater") ?? (string)c.Attribute("name") + "Updater",
                }));

            List<string> served = AppTypes()
                .Where(t => !t.IsAbstract && !t.IsInterface && !t.Name.StartsWith("Hsl"))
                .Where(t => (typeof(IActor).IsAssignableFrom(t) && t.Name.EndsWith("Actor")) ||
                            (typeof(IUpdater).IsAssignableFrom(t) && t.Name.EndsWith("Updater")))
                .Select(t => t.Name)
                .ToList();
            Assert.Contains("ExitActor", served);
            Assert.Empty(served.Where(n => !reached.Contains(n)));
        }

        /// <summary>
        /// A widget of the frame or of a context menu whose command is not declared gets no command,
        /// so it runs no actor and no updater.
        /// </summary>
        [Fact]
        public void EveryCommandTheFrameAndContextMenusNameIsDeclared()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UxXml", "Drameza2016", "MelvaNorViewer");
            HashSet<string> declared = new HashSet<string>(Directory.GetFiles(dir, "MelvaNorViewer_commands*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("Command"))
                .Select(c => (string)c.Attribute("name")));

            List<string> named = new[] { "MelvaNorViewer_frame.xml", "MelvaNorViewer_context_menus.xml" }
                .SelectMany(f => XDocument.Load(Path.Combine(dir, f)).Descendants())
                .Select(e => (string)e.Attribute("command"))
                .Where(c => c != null)
                .ToList();
            Assert.Contains("StatusBarPageInfo", named);
            Assert.Contains("StatusBarPageInfoMenu", named);
            Assert.Empty(named.Where(c => !declared.Contains(c)));
        }
    }
}
