/*
 * Inherits the shape-effect none updater with no changes of its own.
 */
namespace Hcl.Updater.Shape
{
    internal class TextEffectNoneUpdater : ShapeEffectNoneUpdater
    {
    }
}
