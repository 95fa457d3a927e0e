/*
 * Checks that the app's actor and updater factories turn a name into an instance of the class with
 * that name, and fall back to the plain HslActor or HslUpdater when the name has no concrete class
 * of its own.
 */
using Hsl.Actor;
using Hsl.Updater;
using Xunit;

namespace MelvaNorViewer.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void ActorFactoryFindsTheAppsActorsByName()
        {
            HslActorFactory factory = new HslActorFactory();

            Assert.Equal("ExitActor", factory.Create("ExitActor").GetType().Name);
            Assert.Equal("CursorLaserRedActor", factory.Create("CursorLaserRedActor").GetType().Name);
            Assert.Equal("CursorAimingPointActor", factory.Create("CursorAimingPointActor").GetType().Name);
            // a command without an actor class of its own (or naming an abstract base) runs its
            // engine action through the plain HslActor
            Assert.Equal("HslActor", factory.Create("ShowNextActor").GetType().Name);
            Assert.Equal("HslActor", factory.Create("CursorBaseActor").GetType().Name);
        }

        [Fact]
        public void UpdaterFactoryFindsTheAppsUpdatersByName()
        {
            HslUpdaterFactory factory = new HslUpdaterFactory();

            Assert.Equal("StatusBarPageInfoUpdater", factory.Create("StatusBarPageInfoUpdater").GetType().Name);
            // CursorBaseUpdater and HomepageUpdater both come back as the plain HslUpdater, so a
            // name without an updater class of its own still yields a usable updater instead of
            // failing.
            Assert.Equal("HslUpdater", factory.Create("CursorBaseUpdater").GetType().Name);
            Assert.Equal("HslUpdater", factory.Create("HomepageUpdater").GetType().Name);
        }
    }
}
