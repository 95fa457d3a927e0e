/*
 * These tests check how HclActorFactory and HclUpdaterFactory turn a command's class name into an
 * object. A name that matches one of the app's classes gives an instance of that class. The tests
 * show that a name with no usable class gives the plain HclParamActor or HclUpdater instead.
 */
using Hcl.Actor;
using Hcl.Updater;
using Xunit;

namespace HCellViewer.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void ActorFactoryFindsTheAppsActorsByNameAndFallsBackToTheParamActor()
        {
            HclActorFactory factory = new HclActorFactory();

            // Only the type's short name is compared, so the check does not depend on the actor's
            // namespace.
            Assert.Equal("InsertScreenShotActor", factory.Create("InsertScreenShotActor").GetType().Name);
            Assert.Equal("ClipboardPasteActor", factory.Create("ClipboardPasteActor").GetType().Name);
            // a command served by an updater only, or naming an abstract base, runs its engine
            // action through the plain HclParamActor
            Assert.Equal(typeof(HclParamActor), factory.Create("StatusBarFuncSumActor").GetType());
            Assert.Equal(typeof(HclParamActor), factory.Create("ColorPickerActor").GetType());
        }

        [Fact]
        public void UpdaterFactoryFindsTheAppsUpdatersByNameAndFallsBackToThePlainUpdater()
        {
            HclUpdaterFactory factory = new HclUpdaterFactory();

            Assert.Equal("StatusBarPageNumCountUpdater", factory.Create("StatusBarPageNumCountUpdater").GetType().Name);
            Assert.Equal("FinanceFunctionListUpdater", factory.Create("FinanceFunctionListUpdater").GetType().Name);
            // An unknown name falls back to the plain updater instead of failing.
            Assert.Equal(typeof(HclUpdater), factory.Create("NoSuchCommandUpdater").GetType());
        }
    }
}
