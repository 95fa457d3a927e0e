using System.Collections.Generic;
using System.Linq;
using Hsl.Actor;
using Shared.Tests;
using Xunit;

namespace MelvaNorViewer.Tests
{
    public class UxXmlTests
    {
        /// <summary>
        /// A command runs the actor and updater named after it ("X" runs "XActor" and "XUpdater"):
        /// an actor or updater that no declared command names never runs.
        /// </summary>
        [Fact]
        public void EveryActorAndUpdaterOfTheViewerIsReachedByADeclaredCommand()
        {
            Assert.Contains("ExitActor", AppCommands.ActorAndUpdaterNames(typeof(HslActorFactory).Assembly, "Hsl"));
            Assert.Empty(AppCommands.UnreachedActorsAndUpdaters("MelvaNorViewer", typeof(HslActorFactory).Assembly, "Hsl"));
        }

        /// <summary>
        /// A widget of the frame or of a context menu whose command is not declared gets no command,
        /// so it runs no actor and no updater.
        /// </summary>
        [Fact]
        public void EveryCommandTheFrameAndContextMenusNameIsDeclared()
        {
            HashSet<string> declared = AppCommands.DeclaredCommandNames("MelvaNorViewer");
            List<string> named = AppCommands.FrameCommandNames("MelvaNorViewer");
            Assert.Contains("StatusBarPageInfo", named);
            Assert.Contains("StatusBarPageInfoMenu", named);
            Assert.Empty(named.Where(c => !declared.Contains(c)));
        }
    }
}
