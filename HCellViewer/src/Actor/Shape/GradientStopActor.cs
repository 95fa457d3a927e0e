/*
 * Sends the stops of a gradient slider to the current frame as the gradient stops of a shape fill.
 * OnRun returns false if the arguments, the current frame or a GradationSlider sender is missing.
 * Each stop becomes a gradient-stop set with color, alpha and position, stored at the same index
 * in a parameter array. The array goes into a fill-window set, which goes into the SetId set
 * tagged with the gradient-stop fill type, and the frame runs the action held in actionId.
 */
namespace Hcl.Actor.Shape
{
    class GradientStopActor : Hcl.Actor.HclFrameActor
    {
        /// <summary>
        /// Action id passed to ExecuteSetAction. The constructor assigns the fill action, and
        /// because the field is protected a derived class may assign a different one.
        /// </summary>
        protected int actionId = -1;

        public GradientStopActor()
            : base()
        {
            this.actionId = (int)HclAppModule.ActionID.AID_FILL;
        }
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
            BriraTor.TalretecParameterSet paramenterWindows = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillWindow);
            Talretec.Controls.Widgets.GradientStopData[] gradientData = gradationSlider.GetGradientStops();
            // The array is sized to the stop count, so a slider with no stops sends an empty
            // array.
            BriraTor.TalretecParameterArray gradientDataArray = new BriraTor.TalretecParameterArray(gradientData.Length);
            for (int i = 0; i < gradientData.Length; ++i)
            {
                double Offset = (gradientData[i].Offset);
                // Alpha is divided by 100, so a stop alpha of 75 is stored as 0.75f; the offset is
                // passed on unscaled as a position.
                float Alpha = (float)gradientData[i].Alpha / 100f;

                BriraTor.TalretecParameterSet gColor = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(gradientData[i].ColorInfo);

                BriraTor.TalretecParameterSet tempParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillGradientStopWindow);
                tempParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_GRADSTOP_COLOR, gColor);
                tempParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_GRADSTOP_ALPHA, (int)HclAppModule.DVAL_TYPE.Amount, Alpha);
                tempParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_GRADSTOP_POSITION,
                    (int)HclAppModule.DVAL_TYPE.Position, (float)Offset);
                gradientDataArray.SetItemSet(i, tempParameterSet);
                tempParameterSet.Dispose();
                tempParameterSet = null;
            }
            paramenterWindows.SetItemArray((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_GRADSTOP, gradientDataArray);
            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL, paramenterWindows);
            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.GradientFillStop);
            bool result = frame.ExecuteSetAction(actionId, parameterSet);
            
            // Sets are disposed from the array outward only after the action has run.
            gradientDataArray.Dispose();
            gradientDataArray = null;
            paramenterWindows.Dispose();
            paramenterWindows = null;
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
