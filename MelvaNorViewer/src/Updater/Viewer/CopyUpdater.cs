/*
 * Adds no members, so it relies only on HslUpdater's behaviour.
 */
namespace Hsl.Updater.Viewer
{
    internal class CopyUpdater : HslUpdater
    {
    }
}
