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
            Assert.Null(factory.Create("NoSuchActor"));
            // an abstract base serves no command
            Assert.Null(factory.Create("CursorBaseActor"));
        }

        [Fact]
        public void UpdaterFactoryFindsTheAppsUpdatersByName()
        {
            HslUpdaterFactory factory = new HslUpdaterFactory();

            Assert.Equal("StatusBarPageInfoUpdater", factory.Create("StatusBarPageInfoUpdater").GetType().Name);
            Assert.Null(factory.Create("CursorBaseUpdater"));
            Assert.Null(factory.Create("NoSuchUpdater"));
        }
    }
}
