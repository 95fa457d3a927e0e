/*
 * Sends the stops of a gradient slider to the current frame as the gradient stops of a shape
 * outline. OnRun returns false when the arguments, the current frame or a GradationSlider sender
 * is missing. Each stop becomes a lines gradient-stop set holding color, alpha and position at the
 * matching array index. The array is nested in a line-window set, then in a lines-window set
 * tagged with the outline type, then in the SetId set, and the frame runs ActionId.
 */
namespace Hcl.Actor.Shape
{
    class OutlineGradientStopActor : Hcl.Actor.HclFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (null == args)
            {
                return false;
            }

            HclFrame frame = Hcl.HclApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            Talretec.Controls.Widgets.GradationSlider gradationSlider = args.Sender as Talretec.Controls.Widgets.GradationSlider;
            if (null == gradationSlider)
            {
                return false;
            }

            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet paramenterWindows = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.LinesWindow);
            BriraTor.TalretecParameterSet linesLine = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.LinesLineWindow);
            Talretec.Controls.Widgets.GradientStopData[] gradientData = gradationSlider.GetGradientStops();
            // The array has one slot per stop, so an empty slider yields an empty array.
            BriraTor.TalretecParameterArray gradientDataArray = new BriraTor.TalretecParameterArray(gradientData.Length);
            for (int i = 0; i < gradientData.Length; ++i)
            {
                double Offset = (gradientData[i].Offset);
                // Alpha is divided by 100, so 50 becomes 0.5f; the offset is stored unchanged as a
                // position value.
                float Alpha = (float)gradientData[i].Alpha / 100f;

                BriraTor.TalretecParameterSet gColor = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(gradientData[i].ColorInfo);

                BriraTor.TalretecParameterSet tempParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.LinesGradientStopWindow);
                tempParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE_GRAD_GRADSTOP_COLOR, gColor);
                tempParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE_GRAD_GRADSTOP_ALPHA, (int)HclAppModule.DVAL_TYPE.Amount, Alpha);
                tempParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE_GRAD_GRADSTOP_POSITION,
                    (int)HclAppModule.DVAL_TYPE.Position, (float)Offset);
                gradientDataArray.SetItemSet(i, tempParameterSet);
                // The color set and the stop set for each stop are disposed inside the loop once
                // the stop has been placed in the array.
                gColor.Dispose();
                gColor = null;
                tempParameterSet.Dispose();
                tempParameterSet = null;
            }
            linesLine.SetItemArray((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE_GRAD_GRADSTOP, gradientDataArray);
            paramenterWindows.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LINE, linesLine);
            paramenterWindows.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES_LVTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.OutlineParameter);
            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_LINES, paramenterWindows);
            // ActionId is not declared in this class; it comes from an inherited member.
            bool result = frame.ExecuteSetAction( ActionId, parameterSet );
            

            // Sets are disposed from the array outward to the outer set after the action has run,
            // and its result is returned.
            gradientDataArray.Dispose();
            gradientDataArray = null;
            linesLine.Dispose();
            linesLine = null;
            paramenterWindows.Dispose();
            paramenterWindows = null;
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
