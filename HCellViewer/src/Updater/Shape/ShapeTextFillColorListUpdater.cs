/*
 * A color picker updater bound to the ShpTextFillColor_Udpate parameter type, adding no behaviour.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeTextFillColorListUpdater : HclColorPickerUpdater
    {
        public ShapeTextFillColorListUpdater()
            : base(HclAppModule.ParameterType.ShpTextFillColor_Udpate)
        { }
    }
}
