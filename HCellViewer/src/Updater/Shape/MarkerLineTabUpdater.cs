/*
 * Supplies marker-line subclasses with the nested parameter set they read from and a pen/brush
 * type code. Both members start from the current frame's UI helper and its Shape set, and return
 * null or -1 as soon as a step is missing. GetPenBrushType reads the set that GetParameterSet
 * returns. When that set cannot be found, GetPenBrushType falls back to a flag on the Shape set.
 * Subclasses therefore rely on both methods walking the same path.
 */
using System.Windows;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BriraTor;
using HclAppModule;
using Talretec.Controls;
using BrineVo;

namespace Hcl.Updater.Shape
{
    class MarkerLineTabUpdater : LineTabUpdater
    {
        /// <summary>
        /// Walks from the Shape set to item 40965 and then to item 40963, and returns that inner
        /// set. It returns null when there is no frame or helper, when the Shape set is null, or
        /// when either key is missing.
        /// </summary>
        protected TalretecParameterSet GetParameterSet()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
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
            if (paraShape.ItemExist(40965))
            {
                TalretecParameterSet miniToolbar = paraShape.GetItemSet(40965);
                if (miniToolbar.ItemExist(40963))
                {
                    return miniToolbar.GetItemSet(40963);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when nothing usable is found, 3 from the fallback path, or the stored value
        /// from the nested set with 3 and 4 swapped.
        /// </summary>
        protected override int GetPenBrushType()
        {
            TalretecParameterSet paraPenBrush = GetParameterSet();
            if (null == (object)paraPenBrush)
            {
                // The nested set is absent, so the code looks at the top-level Shape set instead
                // and reports 3 only when key 40964 exists and holds 1.
                HclFrame frame = HclApp.Instance.Current;
                if (null == frame)
                {
                    return -1;
                }

                UIHelper helper =
                    frame.GetUIHelper();
                if (null == (object)helper)
                {
                    return -1;
                }
                TalretecParameterSet paraShape = helper.GetParameterSet(
                    ParameterType.Shape, -1, -1);
                if (null == (object)paraShape)
                {
                    return -1;
                }
                if (paraShape.ItemExist(40964) && 1 == paraShape.GetInt(40964))
                {
                    return 3;
                }
                return -1;
            }
            int ret;
            if (!paraPenBrush.ItemExist(40971))
            {
                return -1;
            }
            // The code goes one level deeper than GetParameterSet, into item 40971, and the type
            // is read from key 40962 there.
            TalretecParameterSet miniToolbar = paraPenBrush.GetItemSet(40971);
            if (null == (object)miniToolbar)
            {
                return -1;
            }
            if (!miniToolbar.ItemExist(40962))
            {
                return -1;
            }
            ret = miniToolbar.GetInt(40962);
            // Swaps the stored codes 3 and 4 and passes others unchanged. For example, stored 3
            // returns 4, and stored 4 returns 3, which callers treat as the arrow case.
            if (3 == ret)
            {
                ret = 4;
            }
            else if (4 == ret)
            {
                ret = 3;
            }
            return ret;
        }
    }
}
