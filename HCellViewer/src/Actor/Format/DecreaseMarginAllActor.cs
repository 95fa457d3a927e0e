/*
 * Shrinks all four margins of the selected objects by one step of the framework's default unit,
 * never below zero, then executes the actor's action with the changed format set. Margins are read
 * in twips, converted to internal units for the arithmetic and converted back to twips before they
 * are written into the same set that holds the current values.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class DecreaseMarginAllActor : HclFrameActor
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

            int minMarginValue = 0;            
            UnitType unitType = ((Talretec.Controls.Views.View)args.Sender).Engine.Framework.GetDefaultUnit();
            // unitValue is one default unit expressed in internal units. It is the step taken off
            // each margin.
            int unitValue = (int)Talretec.Controls.Native.UnitTypeConverter.ToLogical(1, unitType, 7200, 1);

            int marginLeft = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginLeft)) - unitValue;
            int marginTop = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginTop)) - unitValue;
            int marginRight = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginRight)) - unitValue;
            int marginBottom = Define.HclUnitConvDef.TWIPS_TO_HCLUNIT(paramSet.GetInt(Define.ParameterIDs.Format.MarginBottom)) - unitValue;

            // Each margin is clamped at zero. With a step of 100, a margin of 60 gives -40 and is
            // stored as 0, while 250 gives 150.
            marginLeft = (marginLeft <= minMarginValue) ? minMarginValue : marginLeft;
            marginTop = (marginTop <= minMarginValue) ? minMarginValue : marginTop;
            marginRight = (marginRight <= minMarginValue) ? minMarginValue : marginRight;
            marginBottom = (marginBottom <= minMarginValue) ? minMarginValue : marginBottom;

            paramSet.SetInt(Define.ParameterIDs.Format.MarginLeft, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginLeft));
            paramSet.SetInt(Define.ParameterIDs.Format.MarginTop, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginTop));
            paramSet.SetInt(Define.ParameterIDs.Format.MarginRight, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginRight));
            paramSet.SetInt(Define.ParameterIDs.Format.MarginBottom, 4, Define.HclUnitConvDef.HCLUNIT_TO_TWIPS(marginBottom));

            return frame.ExecuteSetAction(ActionId, paramSet);
        }
    }
}
