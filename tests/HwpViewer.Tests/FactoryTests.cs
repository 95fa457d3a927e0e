using Hwp.Actor;
using Hwp.Updater;
using Xunit;

namespace HwpViewer.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void ActorFactoryFindsTheAppsActorsAndFallsBackToTheEngineActor()
        {
            HwpActorFactory factory = new HwpActorFactory();

            Assert.Equal("ExitActor", factory.Create("ExitActor").GetType().Name);
            Assert.Equal("SplitScreenHorizActor", factory.Create("SplitScreenHorizActor").GetType().Name);
            // full screen forwards to the framework's own actor, found in the framework assembly
            Assert.Equal(typeof(Talretec.Frame.FrameEngine).Assembly, factory.Create("FullScreenKeyActor").GetType().Assembly);
            // a command without its own actor runs its engine action through HwpActor
            Assert.Equal(typeof(HwpActor), factory.Create("FindDlgActor").GetType());
        }

        [Fact]
        public void UpdaterFactoryFindsTheAppsUpdatersAndFallsBackToTheEngineUpdater()
        {
            HwpUpdaterFactory factory = new HwpUpdaterFactory();

            Assert.Equal("ZoomIncUpdater", factory.Create("ZoomIncUpdater").GetType().Name);
            Assert.Equal(typeof(HwpUpdater), factory.Create("FindDlgUpdater").GetType());
        }
    }
}
