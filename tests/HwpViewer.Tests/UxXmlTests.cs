using System.Collections.Generic;
using System.Linq;
using Shared.Tests;
using Xunit;

namespace HwpViewer.Tests
{
    public class UxXmlTests
    {
        /// <summary>
        /// A command is found by its name ("X" runs "XActor" and "XUpdater"); an actor or updater
        /// whose command the UX XML does not declare can never run.
        /// </summary>
        [Fact]
        public void EveryActorAndUpdaterOfTheAppHasItsCommandDeclared()
        {
            Assert.Empty(AppCommands.UnreachedActorsAndUpdaters("HwpViewer", typeof(Hwp.Actor.HwpActorFactory).Assembly, "Hwp"));
        }

        /// <summary>
        /// The frame's bars, panes and context menus load their widgets by command name; a name
        /// the commands do not declare leaves the widget without actor and updater.
        /// </summary>
        [Fact]
        public void TheFrameAndItsMenusNameOnlyDeclaredCommands()
        {
            HashSet<string> declared = AppCommands.DeclaredCommandNames("HwpViewer");
            Assert.Empty(AppCommands.FrameCommandNames("HwpViewer").Where(c => !declared.Contains(c)));
        }
    }
}
