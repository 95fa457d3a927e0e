/*
 * Grows all four margins of the selected objects by one step of the framework's default unit,
 * capped at maxMarginValue, then executes the actor's action with the changed format set. Each
 * margin is read in twips, adjusted in internal units and written back to the same set in twips,
 * so the other items in the set keep their current values.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class IncreaseMarginAllActor : HclFrameActor
    {
        protected override bool OnRun (RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            TalretecParameterSet paramSet = uiHelper.GetObjectsFormatSet();
            if(paramSet == null)
                return false;

            int maxMarginValue = 155906;
            UnitType unitType = ((Talretec.Controls.Views.View)args.Sender).Engine.Framework.GetDefaultUnit();
            // unitValue is one default unit expressed in internal units. It is the step added to
            // each margin.
            int unitValue = (int)Talretec.Controls.Native.UnitTypeConverter.ToLogical(1, unitType, 7200, 1);

            int marginLeft = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginLeft)) + unitValue;
            int marginTop = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginTop)) + unitValue;
            int marginRight = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginRight)) + unitValue;
            int marginBottom = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginBottom)) + unitValue;

            // Each margin is capped at maxMarginValue. With a step of 100, 155850 becomes 155950
            // and is stored as 155906, while 1000 becomes 1100.
            marginLeft = (marginLeft >= maxMarginValue) ? maxMarginValue : marginLeft;
            marginTop = (marginTop >= maxMarginValue) ? maxMarginValue : marginTop;
            marginRight = (marginRight >= maxMarginValue) ? maxMarginValue : marginRight;
            marginBottom = (marginBottom >= maxMarginValue) ? maxMarginValue : marginBottom;

            paramSet.SetInt(Define.ParameterIDs.Format.MarginLeft, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginLeft));
            paramSet.SetInt(Define.ParameterIDs.Format.MarginTop, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginTop));
            paramSet.SetInt(Define.ParameterIDs.Format.MarginRight, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginRight));
            paramSet.SetInt(Define.ParameterIDs.Format.MarginBottom, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginBottom));

            return frame.ExecuteSetAction(ActionId, paramSet);
        }
    }
}
