/*
 * Turns an edited number into a lines set that sets the gradient angle of a shape outline. The
 * angle is passed unscaled with the angle value type into a line-window set. That set is nested in
 * a lines-window set tagged with the outline line type, and then in the SetId set.
 */
namespace Hcl.Actor.Shape
{
    class OutlineGradientBrushAngleActor : Hcl.Actor.HclNumberEditableActor
    {
        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet linesWindowParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.LinesWindow);


            BriraTor.TalretecParameterSet linesWindonlineParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.LinesLineWindow);
            linesWindonlineParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE_GRAD_ANGLE, (int)HclAppModule.DVAL_TYPE.Angle, (float)value);
            linesWindowParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE, linesWindonlineParameterSet);

            // The outline type tag sits on the lines-window set itself, not on the outer SetId
            // set.
            linesWindowParameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LVTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.OutlineParameter);

            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES, linesWindowParameterSet);


            // The two inner sets are disposed and the outer set is returned to the caller.
            linesWindonlineParameterSet.Dispose();
            linesWindonlineParameterSet = null;

            linesWindowParameterSet.Dispose();
            linesWindowParameterSet = null;

            return parameterSet;
        }

    }

}
