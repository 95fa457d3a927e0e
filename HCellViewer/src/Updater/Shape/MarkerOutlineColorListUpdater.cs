/*
 * Adds a helper that returns the current frame's Shape parameter set, or null when there is no
 * frame or UI helper.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BriraTor;
using HclAppModule;
using BrineVo;

namespace Hcl.Updater.Shape
{
    class MarkerOutlineColorListUpdater : OutlineColorListUpdater
    {
        /// <summary>
        /// Unlike the marker line helpers, this returns the top-level Shape set itself without
        /// descending into any nested item. A null set from the helper is passed straight through.
        /// </summary>
        protected TalretecParameterSet GetParameterMarkerSet()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (null == (object)frame)
            {
                return null;
            }

            UIHelper helper = frame.GetUIHelper();
            if (null == (object)helper)
            {
                return null;
            }
            TalretecParameterSet paraShape = helper.GetParameterSet(
                ParameterType.Shape, -1, -1);
            return paraShape;
        }
    }
}
