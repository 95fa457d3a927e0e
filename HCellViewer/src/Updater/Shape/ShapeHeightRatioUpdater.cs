/*
 * Holds updaters for shape size and gradient controls. A height-ratio spin has its upper bound
 * recalculated from the first shape's height. A relative-original-size item is disabled while the
 * document reports an object selection. List updaters read text and fill gradient state, and the
 * remaining classes add nothing to their bases.
 */
using System;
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
	class ShapeHeightRatioUpdater : HclNumberEditableUpdater
	{
        protected override void OnUpdate(Widget widget, int flag)
        {
            var numberEdit = widget as ITalretecNumberEditable;
            if (numberEdit == null)
                return;

            var spin = widget as Spin;
            if (spin == null)
                return;

            var frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            var uiHelper = frame.GetUIHelper() as UIHelper;
            if (uiHelper == null)
                return;            

            // The base update runs only after the widget proves to be both number-editable and a
            // Spin and a UIHelper exists; otherwise the spin is left untouched.
            base.OnUpdate(widget, flag);


            // At a value of 100 the maximum becomes 36001756 divided by the first shape's height,
            // times 100, then truncated. For example, a first height of 9000439 gives a maximum of
            // 400.
            if (spin.Value == 100)
            {
                float firstHeight = uiHelper.GetFirstShapeHeight();
                spin.Max = System.Math.Truncate((double)(36001756f / firstHeight * 100f));
            }
        }
	}

    class PictureSetOriginSizeUpdater : HclUpdater
    {
    }

    class ObjectSetHalfSizeUpdater : HclUpdater
    {
    }

    class ObjectSetTwoThirdSizeUpdater : HclUpdater
    {
    }

    class ObjectSetOneHalfSizeUpdater : HclUpdater
    {
    }

    class ObjectSetDoubleSizeUpdater : HclUpdater
    {
    }

    class RelativeOriginalSizeUpdater : HclCheckableUpdater
    {        
        protected override bool OnIsEnabled()
        {
            var frame = HclApp.Instance.Current;

            // With no current frame, the item is reported as disabled.
            if (frame == null)
                return false;

            // Disabled when the document proxy reports IsObjectSelected(1, false); only in the
            // other case does the base class decide.
            if (frame.DocProxy.IsObjectSelected(1, false))
                return false;

            return base.OnIsEnabled();
        }
    }

    class ChartTextPropertyDlgUpdater : HclUpdater
    {
    }

    class TextFillGradationLinearUpdater : FillGradationLinearUpdater
    {
        protected override int GetGradientGroupType()
        {
            // Reports group type 0 when there is no current frame or UIHelper.
            var helper = HclApp.Instance.Current?.GetUIHelper() as UIHelper;
            if (helper is null)
                return 0;

            //채우기 색상 설정(그라데이션)
            return helper.GetTextGradientGroupType(false);
        }
    }

    class GradationDirectionListUpdater : FillGradationListUpdater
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

            // Only the index part is used; the flag that the group-based gradient lists compare
            // with their group is ignored here.
            KeyValuePair<int, bool> gradationInfo = helper.GetGradientBrushIndex(ParameterType.FillProperty);
            return gradationInfo.Key;
        }

        protected override int OnGetItemCount(string id)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return 0;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return 0;

            // The item count comes from GetGradientBrushCount and is 0 without a frame or
            // UIHelper.
            return helper.GetGradientBrushCount();
        }
    }
}
