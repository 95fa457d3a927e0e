/*
 * Picks the selected entry of a gradation list from the current frame's marker pen-brush gradient,
 * returning -1 when the list group does not match or data is missing.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class MarkerOutlineGradationListUpdater : FillGradationListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (null == (object)id)
            {
                return -1;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (null == (object)frame)
            {
                return -1;
            }

            UIHelper helper = frame.GetUIHelper();
            if (null == (object)helper)
            {
                return -1;
            }
            // The pair's flag chooses a group and its key is the index. For example, (5, false)
            // gives group 1, so an id in group 1 returns 5 and an id in group 0 returns -1.
            var radialPair = helper.GetGradientBrushIndex(
                ParameterType.ShapeMarkerPenBrush);
            int radial = radialPair.Value ? 0 : 1;
            int index = radialPair.Key;
            int curentGroup = OnGetGroupIndex(id);
            if (radial == curentGroup)
            {
                return index;
            }

            return -1;
        }
    }
}
