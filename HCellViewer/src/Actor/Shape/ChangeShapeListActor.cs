/*
 * Handles a shape gallery used to change the selected shape. A gallery id becomes a group index,
 * and the chosen group and item become a parameter set holding the geometry shape type from the
 * frame's UI helper. The widget's selection is cleared after each pick.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HclAppModule;
using BriraTor;
using Talretec.Controls.Views;
using Talretec.Office.Util;

namespace Hcl.Actor.Shape
{
    class ChangeShapeListActor : Hcl.Actor.HclSelectEditableActor
    {        
        /// <summary>
        /// Seven ids map to groups 0 to 6. A null or any other id gives -1, and OnGetParameterSet
        /// returns null for -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            switch (id)
            {
                case "IDC_RectShape": return 0;
                case "IDC_BaseShape": return 1;
                case "IDC_BlockArrowShape": return 2;
                case "IDC_MathShape": return 3;
                case "IDC_FlowChartShape": return 4;
                case "IDC_StarShape": return 5;
                case "IDC_CalloutShape": return 6;
                default: return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (-1 == groupIndex || -1 == itemIndex)
                return null;

            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
                return null;
            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (null == uiHelper)
                return null;

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            // The UI helper's geometry shape type for this group and item pair is stored as an
            // unsigned value under ACT_AUTOSHAPE_TYPE.
            set.SetUInt((int)HclAppModule.ParameterSetActionID.ACT_AUTOSHAPE_TYPE, 9, (uint)uiHelper.GetGeometryShapeType(groupIndex, itemIndex));

            return set;
        }


        protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // Only widgets implementing ITalretecSelectEditable are reset, to no selection (-1).
            // The ref indices are left unchanged.
            if (sender is ITalretecSelectEditable)
                (sender as ITalretecSelectEditable).SelectedIndex = -1;
        }
    }
}
