/*
 * Converts an edited number into a nested parameter set that sets the transparency of a picture
 * fill. The value goes into a picture-color set, which is wrapped in a general-picture set, then
 * in a fill-picture set, and finally in the outer set keyed by SetId, which is tagged with the
 * general-picture fill type.
 */
namespace Hcl.Actor.Shape
{
    class FillImageTransparencyActor : Hcl.Actor.HclNumberEditableActor
    {
        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet windowParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillPictureWindow);
            BriraTor.TalretecParameterSet windowGeneralParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.GeneralPictureWindow);
            BriraTor.TalretecParameterSet windowPictureColorParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.PictureColorWindow);
            // The number is divided by 100 before it is stored, so an entry of 40 becomes 0.4f.
            windowPictureColorParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_GENERAL_PICTURE_COLOR_ALPHA, (int)HclAppModule.DVAL_TYPE.Amount, System.Convert.ToSingle(value / 100));
            windowGeneralParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_GENERAL_PICTURE_COLOR, windowPictureColorParameterSet);
            windowParameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_GENERAL, windowGeneralParameterSet);

            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE, windowParameterSet);
            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.GeneralPicture); ;

            // Only the three inner sets are disposed here, after they have been attached; the
            // outer set is returned undisposed, so the caller receives it.
            windowPictureColorParameterSet.Dispose();
            windowPictureColorParameterSet = null;
            windowGeneralParameterSet.Dispose();
            windowGeneralParameterSet = null;
            windowParameterSet.Dispose();
            windowParameterSet = null;

            return parameterSet;
        }
    }
}
