/*
 * Normal-view status bar button that inherits visibility and checked handling from
 * StatusBarViewModeUpdater unchanged.
 */
namespace Hsl.Updater.StatusBar
{
    internal class StatusBarViewNormalUpdater : StatusBarViewModeUpdater
    {
    }
}
