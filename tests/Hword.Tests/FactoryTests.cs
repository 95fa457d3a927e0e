/*
 * Checks that each factory maps a command name to the viewer's own class when one exists.
 * Otherwise it returns the plain HwordActor or HwordUpdater.
 */
using Hword;
using Hword.Actor;
using Hword.Updater;
using Xunit;

namespace Hword.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void ActorFactoryFindsTheViewersActorsByNameAndFallsBackToTheEngineActor()
        {
            HwordActorFactory factory = new HwordActorFactory();

            // Only the type names are compared.
            Assert.Equal("ExitActor", factory.Create("ExitActor").GetType().Name);
            Assert.Equal("HomepageActor", factory.Create("HomepageActor").GetType().Name);
            // a command without an actor of its own (the Navigate* and Zoom* engine actions)
            // runs through the plain engine actor
            Assert.Equal(typeof(HwordActor), factory.Create("NavigateNextPageActor").GetType());
        }

        [Fact]
        public void UpdaterFactoryFindsTheViewersUpdatersByNameAndFallsBackToThePlainUpdater()
        {
            HwordUpdaterFactory factory = new HwordUpdaterFactory();

            Assert.Equal("SBPanePageInfoUpdater", factory.Create("SBPanePageInfoUpdater").GetType().Name);
            // The updater factory falls back for the same command as the actor factory.
            Assert.Equal(typeof(HwordUpdater), factory.Create("NavigateNextPageUpdater").GetType());
        }
    }
}
