/*
 * Adds nothing to HslUpdater; all behaviour comes from the base class.
 */
namespace Hsl.Updater.View
{
    internal class ZoomIncUpdater : HslUpdater
    {
    }
}
