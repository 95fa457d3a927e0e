/*
 * Points the inherited gradient-angle updater at a nested set four levels down from the current
 * frame's Shape parameters. It returns null as soon as a frame, helper, set or key along that path
 * is missing.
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
    class MarkerOutlineGradientBrushAngleUpdater : OutlineGradientBrushAngleUpdater
    {
        /// <summary>
        /// The path is Shape, then 40965, then 40963, then 40971. The first three steps match
        /// MarkerLineTabUpdater.GetParameterSet, so the result is the same set that GetPenBrushType
        /// reads its type code from.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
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
            if (null == (object)paraShape)
            {
                return null;
            }
            // Each level is checked twice, for key presence before GetItemSet and for a null
            // result after it, so a missing level yields null instead of a failed lookup further
            // down.
            if (!paraShape.ItemExist(40965))
            {
                return null;
            }
            TalretecParameterSet paraMiniToolbar =
                paraShape.GetItemSet(40965);
            if (null == (object)paraMiniToolbar)
            {
                return null;
            }
            if (!paraMiniToolbar.ItemExist(40963))
            {
                return null;
            }
            TalretecParameterSet paraPenBrushParameterSet =
                paraMiniToolbar.GetItemSet(40963);
            if (null == (object)paraPenBrushParameterSet)
            {
                return null;
            }
            if (!paraPenBrushParameterSet.ItemExist(40971))
            {
                return null;
            }
            TalretecParameterSet paraFillParameterSet =
                paraPenBrushParameterSet.GetItemSet(40971);
            return paraFillParameterSet;
        }
    }
}
