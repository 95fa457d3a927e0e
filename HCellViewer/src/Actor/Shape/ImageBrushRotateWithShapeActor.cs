/*
 * Applies a checkbox's state to the flag that makes a picture fill rotate with its shape in the
 * current frame. OnRun returns false when the run arguments, the current frame or a Check sender
 * is missing. Otherwise the flag goes into a fill-picture set, which is wrapped in the SetId set
 * tagged with the general-picture fill type, and the frame runs the fill action.
 */
namespace Hcl.Actor.Shape
{
    class ImageBrushRotateWithShapeActor : Hcl.Actor.HclFrameActor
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

            Talretec.Controls.Widgets.Check Check = args.Sender as Talretec.Controls.Widgets.Check;
            if (null == Check)
            {
                return false;
            }

            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet paramenterWindows = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillPictureWindow);

            // A checked box stores 1 and an unchecked box stores 0.
            paramenterWindows.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_ROTATE_FOLLOW_SHAPE, (int)HclAppModule.DataType.UShort, (bool)Check.IsChecked ? (uint)1 : (uint)0);

            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE, paramenterWindows);
            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.GeneralPicture);
            bool result = frame.ExecuteSetAction((int)HclAppModule.ActionID.AID_FILL, parameterSet);
            

            // Disposal waits until ExecuteSetAction has run; its result is returned.
            paramenterWindows.Dispose();
            paramenterWindows = null;
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
