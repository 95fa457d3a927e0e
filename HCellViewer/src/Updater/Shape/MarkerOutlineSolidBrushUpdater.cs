/*
 * Points the inherited solid-brush updater at a nested set four levels down from the current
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
    class MarkerOutlineSolidBrushUpdater : OutlineSolidBrushUpdater
    {
        /// <summary>
        /// Follows Shape, then 40965, 40963 and 40971, the same chain the gradient-angle marker
        /// updater uses. Both brush updaters therefore read from one shared set.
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
            // The last GetItemSet result is returned without a null check, so a null from it
            // reaches the caller unchanged.
            TalretecParameterSet paraFillParameterSet =
                paraPenBrushParameterSet.GetItemSet(40971);

            return paraFillParameterSet;
        }
    }
}
