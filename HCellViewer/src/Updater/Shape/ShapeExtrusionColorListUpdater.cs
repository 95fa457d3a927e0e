/*
 * A color picker updater bound to the BtnShapeExtrusionColor_Update parameter type; all of its
 * behaviour comes from the base.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeExtrusionColorListUpdater : HclColorPickerUpdater
    {
        public ShapeExtrusionColorListUpdater()
            : base(HclAppModule.ParameterType.BtnShapeExtrusionColor_Update)
        { }
    }
}
