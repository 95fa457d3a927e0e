using System.Collections.Generic;
using System.Linq;
using Hword.Actor;
using Shared.Tests;
using Xunit;

namespace Hword.Tests
{
    public class UxXmlTests
    {
        /// <summary>
        /// A command runs the actor and updater named after it ("X" runs "XActor" and "XUpdater")
        /// unless it names another: an actor or updater no declared command reaches never runs.
        /// </summary>
        [Fact]
        public void EveryActorAndUpdaterOfTheViewerIsReachedByADeclaredCommand()
        {
            Assert.Empty(AppCommands.UnreachedActorsAndUpdaters("HwordViewer", typeof(HwordActorFactory).Assembly, "Hword", "Collapse", "ObjectProperty"));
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
            HashSet<string> appTypes = AppCommands.AppTypeNames(typeof(HwordActorFactory).Assembly);
            string[] unknown = AppCommands.DeclaredCommands("HwordViewer")
                .Select(c => (string)c.Attribute("actor"))
                .Where(a => a != null && factory.Create(a).GetType().Name != a && !appTypes.Contains(a))
                .ToArray();
            Assert.Empty(unknown);
        }
    }
}
