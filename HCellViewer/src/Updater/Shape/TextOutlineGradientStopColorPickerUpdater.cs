/*
 * A color picker for gradient stops that uses the same TxtOutlineColor_Udpate parameter type as
 * the outline color list.
 */
namespace Hcl.Updater.Shape
{
    internal class TextOutlineGradientStopColorPickerUpdater : HclColorPickerUpdater
    {
        public TextOutlineGradientStopColorPickerUpdater()
            : base(HclAppModule.ParameterType.TxtOutlineColor_Udpate)
        { }
    }
}
