/*
 * Reads four stretch spins from a panel and applies them as stretch offsets to the picture fill of
 * the current frame. OnRun returns false when there is no current frame or when the sender is not
 * a Linear panel. The spins are looked up by name and their values are scaled down by 100 into a
 * stretch set. That set is nested in a picture set carrying the tile flag, then in the SetId set
 * with the general-picture fill type, and the frame runs the action in actionID.
 */
namespace Hcl.Actor.Shape
{
    class ImageStretchWidgetSetActor : Hcl.Actor.HclFrameActor
    {
        /// <summary>
        /// Action id passed to ExecuteSetAction. The constructor sets a fixed value, and because
        /// the field is protected a derived class can replace it.
        /// </summary>
        protected int actionID = -1;

        public ImageStretchWidgetSetActor()
            : base()
        {
            this.actionID = 45448;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            Talretec.Controls.Panels.Linear linear = args.Sender as Talretec.Controls.Panels.Linear;
            if (null == linear)
            {
                return false;
            }

            // Precondition: the panel must contain Spin controls under these four names, because
            // their Value is read directly below.
            Talretec.Controls.Widgets.Spin spStretchLeft = linear.Find("IDC_StretchLeft", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin spStretchRight = linear.Find("IDC_StretchRight", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin spStretchTop = linear.Find("IDC_StretchTop", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin spStretchBottom = linear.Find("IDC_StretchBottom", true) as Talretec.Controls.Widgets.Spin;

            // Each spin value is divided by 100, so a left spin of 25 becomes 0.25f.
            float LeftFoffset = System.Convert.ToSingle(spStretchLeft.Value / 100);
            float RightFoffset = System.Convert.ToSingle(spStretchRight.Value / 100);
            float TopFoffset = System.Convert.ToSingle(spStretchTop.Value / 100);
            float BottomFoffset = System.Convert.ToSingle(spStretchBottom.Value / 100);

            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet tempParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillPictureWindow);
            BriraTor.TalretecParameterSet tileParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillPictureStretchWindow);

            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_STRETCH_LEFT, (int)HclAppModule.DVAL_TYPE.Amount, LeftFoffset);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_STRETCH_RIGHT, (int)HclAppModule.DVAL_TYPE.Amount, RightFoffset);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_STRETCH_TOP, (int)HclAppModule.DVAL_TYPE.Amount, TopFoffset);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_STRETCH_BOTTOM, (int)HclAppModule.DVAL_TYPE.Amount, BottomFoffset);

            tempParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_STRETCH, tileParameterSet);
            // The picture set also carries the tile flag, set to 1, alongside the nested stretch
            // offsets.
            tempParameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE, (int)HclAppModule.DataType.UShort, (uint)1);

            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE, tempParameterSet);
            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.GeneralPicture);
            bool result = frame.ExecuteSetAction(actionID, parameterSet);

            // Disposal runs from the innermost set out to the outer set, after the action has run.
            tileParameterSet.Dispose();
            tileParameterSet = null;
            tempParameterSet.Dispose();
            tempParameterSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
