/*
 * Both classes ask UIHelper.GetGradientBrushIndex for an index and a flag, using TextProperty for
 * fill and TextOutlineProperty for outline. They map a true flag to group 0 and a false flag to
 * group 1. The index is returned only when OnGetGroupIndex of the list id matches that group.
 * Otherwise, or with a null id, frame or helper, they return -1.
 */
using System.Collections.Generic;
using Talretec.Controls.Views;
using Talretec.Office.UI;
using HclAppModule;
using Hcl.Updater;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using BriraTor;
using HclEngineWrapper;
using Talretec.Office.Util;

namespace Hcl.Updater.Shape
{
	class TextFillGradationListUpdater : FillGradationListUpdater
	{
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
                return -1;

            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            KeyValuePair<int, bool> gradationInfo = helper.GetGradientBrushIndex(ParameterType.TextProperty);
            // For example, index 2 with a true flag gives group 0, so a group-0 list selects 2 and
            // a group-1 list gets -1.
            int mod = gradationInfo.Value ? 0 : 1;
            int typeId = gradationInfo.Key;

            int groupId = OnGetGroupIndex(id);

            if(mod == groupId)
                return typeId;

            return -1;
        }
	}

	class TextOutlineGradientDirectionUpdater : FillGradationListUpdater
	{
        protected override int OnGetSelectedIndex(string id)
        {
            if(id == null)
                return -1;

            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            // Same grouping rule as the fill list, read with TextOutlineProperty.
            KeyValuePair<int, bool> gradationInfo = helper.GetGradientBrushIndex(ParameterType.TextOutlineProperty);
            int mod = gradationInfo.Value ? 0 : 1;
            int typeId = gradationInfo.Key;

            int groupId = OnGetGroupIndex(id);

            if (mod == groupId)
                return typeId;

            return -1;
        }
	}
}
