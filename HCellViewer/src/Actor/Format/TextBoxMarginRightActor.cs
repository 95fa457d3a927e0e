/*
 * Builds the format set that applies a right margin typed into a numeric control. It returns null
 * when there is no current frame, UI helper or format set.
 */
using Talretec.Controls;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class TextBoxMarginRightActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet (double value)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet paramSet = uiHelper.GetObjectsFormatSet();
            if (paramSet == null)
                return null;

            // The value is truncated toward zero before the twips conversion, so 15.5 is converted
            // as 15.
            paramSet.SetInt(Define.ParameterIDs.Format.MarginRight, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS((int)value));

            return paramSet;
        }
    }
}
