/*
 * Inherits HclLightSizeUpdater with no changes of its own.
 */
namespace Hcl.Updater.Shape
{
    internal class TextFillClipartDlgUpdater : HclLightSizeUpdater
    {
    }
}
