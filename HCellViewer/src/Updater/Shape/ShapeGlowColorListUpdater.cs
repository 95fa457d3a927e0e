/*
 * A color picker updater bound to the ApplyShapeEffect_Glow_Color parameter type, with no other
 * behaviour.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeGlowColorListUpdater : HclColorPickerUpdater
    {
        public ShapeGlowColorListUpdater()
            : base(HclAppModule.ParameterType.ApplyShapeEffect_Glow_Color)
        { }
    }
}
