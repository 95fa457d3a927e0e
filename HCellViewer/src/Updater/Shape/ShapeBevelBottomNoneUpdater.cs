/*
 * Inherits the top-bevel none behaviour unchanged, so the button is enabled only when bevel is
 * supported.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeBevelBottomNoneUpdater : ShapeBevelTopNoneUpdater
    {
    }
}
