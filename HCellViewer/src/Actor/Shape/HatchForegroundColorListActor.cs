/*
 * Turns a color chosen in a color picker into a hatch-fill set that sets the hatch foreground
 * color. A null color returns null. Otherwise the color set goes into a hatch-window set under the
 * foreground-color key, and that set is wrapped in the SetId set tagged with the hatch fill type.
 */
namespace Hcl.Actor.Shape
{
    class HatchForegroundColorListActor : Hcl.Actor.ColorPickerActor
    {
        public HatchForegroundColorListActor()
            : base((HclAppProperty.Key)0)
        {
        }

        protected override BriraTor.TalretecParameterSet OnToParameterSet(Talretec.Controls.Widgets.ColorInfo colorInfo)
        {
            if (colorInfo == null)
            {
                return null;
            }

            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet windowParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillHatchWindow);

            BriraTor.TalretecParameterSet colorParameterSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);

            windowParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_HATCH_FORECOLOR, colorParameterSet);

            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.FillHatch); ;
            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_HATCH, windowParameterSet);

            // Both inner sets are disposed once they have been attached, and the outer set is
            // handed back undisposed to the caller.
            colorParameterSet.Dispose();
            colorParameterSet = null;

            windowParameterSet.Dispose();
            windowParameterSet = null;

            return parameterSet;
        }
    }
}
