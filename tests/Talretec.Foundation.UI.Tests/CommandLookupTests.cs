using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>
    /// The app's actor and updater factories, found through ActorManager and UpdaterManager by the
    /// command's name. Only names the app's assembly holds are looked up: a name it lacks is
    /// searched in the framework assembly, whose WPF types Mono cannot load.
    /// </summary>
    public class CommandLookupTests
    {
        sealed class LookupActorFactory : ActorFactory { }

        sealed class LookupUpdaterFactory : UpdaterFactory { }

        [Theory]
        [InlineData(null, typeof(LookupBoldActor))]
        [InlineData("LookupOtherActor", typeof(LookupOtherActor))]
        public void ActorIsFoundByCommandNameUnlessTheCommandNamesOne(string actorName, System.Type expected)
        {
            ActorManager manager = new ActorManager(null);
            manager.ActorFactory = new LookupActorFactory();
            Command command = new Command("LookupBold");
            command.Actor = actorName;

            IActor actor = manager.Create(command, null);

            Assert.IsType(expected, actor);
        }

        [Fact]
        public void UpdaterIsMadeOncePerNameUntilTheFactoryChanges()
        {
            UpdaterManager manager = new UpdaterManager(null);
            manager.UpdaterFactory = new LookupUpdaterFactory();

            IUpdater first = manager.GetAt("LookupBoldUpdater");
            Assert.IsType<LookupBoldUpdater>(first);
            Assert.Same(first, manager.GetAt("LookupBoldUpdater"));

            manager.UpdaterFactory = new LookupUpdaterFactory();
            Assert.NotSame(first, manager.GetAt("LookupBoldUpdater"));
        }
    }

    public sealed class LookupBoldActor : IActor
    {
        public bool Run(RunEventArgs args) { return true; }
        public void Dispose() { }
    }

    public sealed class LookupOtherActor : IActor
    {
        // Actors of an app may hide their constructor; the factory still makes them.
        private LookupOtherActor() { }
        public bool Run(RunEventArgs args) { return true; }
        public void Dispose() { }
    }

    public sealed class LookupBoldUpdater : IUpdater
    {
        public void Update(Widget widget, int flag) { }
    }
}
