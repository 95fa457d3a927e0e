/*
 * Adds nothing to HclUpdater and keeps its base update behaviour.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeGlowOptionDlgUpdater : HclUpdater
    {
    }
}
