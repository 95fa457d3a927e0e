/*
 * Turns an edited number into a hatch-fill set that sets the hatch background alpha. The value is
 * divided by 100 and stored in a hatch-window set, which is wrapped in the SetId set tagged with
 * the hatch fill type and returned to the caller.
 */
namespace Hcl.Actor.Shape
{
    class HatchBackgroundAlphaActor : Hcl.Actor.HclNumberEditableActor
    {
        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
           
            BriraTor.TalretecParameterSet windowParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillHatchWindow);

            // An entry of 30 is stored as 0.3f with the percent value type.
            windowParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_HATCH_BACKALPHA, (int)HclAppModule.DVAL_TYPE.Percent, System.Convert.ToSingle(value / 100));
            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_HATCH, windowParameterSet);
            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.FillHatch); ;
            windowParameterSet.Dispose();
            windowParameterSet = null;

            return parameterSet;
        }
    }
}
