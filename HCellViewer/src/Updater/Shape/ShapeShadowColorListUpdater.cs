/*
 * A color picker updater bound to the ApplyShapeEffect_Shadow_Color parameter type, with no other
 * behaviour.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeShadowColorListUpdater : HclColorPickerUpdater
    {
        public ShapeShadowColorListUpdater()
            : base(HclAppModule.ParameterType.ApplyShapeEffect_Shadow_Color)
        { }
    }
}
