/*
 * A color picker updater bound to the TxtOutlineColor_Udpate parameter type, adding no behaviour.
 */
namespace Hcl.Updater.Shape
{
    internal class TextOutlineColorListUpdater : HclColorPickerUpdater
    {
        public TextOutlineColorListUpdater()
            : base(HclAppModule.ParameterType.TxtOutlineColor_Udpate)
        { }
    }
}
