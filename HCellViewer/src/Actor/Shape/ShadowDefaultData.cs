/*
 * Supplies default shadow parameters. A template SHADOW set is built on first use with an outer
 * bottom-right black pattern and fixed offset, transparency, size, angle and distance values.
 * Every caller receives its own clone of it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HclAppModule;
using BriraTor;
using Talretec.Office.Util;

namespace Hcl.Actor.Shape
{
    class ShadowDefaultData
    {
        /// <summary>
        /// Built once and kept for the process lifetime; it is never handed out directly.
        /// </summary>
        private static TalretecParameterSet defaultShadowSet;
        static ShadowDefaultData() { }
        public static TalretecParameterSet GetSet()
        {
            if (null == defaultShadowSet)
            {
                defaultShadowSet = new TalretecParameterSet((int)HccParameterSet.ID.SHADOW);
                defaultShadowSet.SetUInt((int)HclAppModule.ParameterSetActionID.ACT_SHADOW_PATTERN, 6, (uint)LogicalShadowPattern.OUTER_BOTTOMRIGHT);
                TalretecParameterSet color = ParameterSetUtil.ToColorParameterSet(new Talretec.Controls.Widgets.ColorInfo(System.Windows.Media.Color.FromRgb(0, 0, 0)));
                defaultShadowSet.SetItemSet((int)HclAppModule.ParameterSetActionID.ACT_SHADOW_COLOR, color);
                color.Dispose();
                color = null;

                defaultShadowSet.SetUInt(40967, 6, 4);       //offset X
                defaultShadowSet.SetFloat(40962, (int)HclParamType.FLOAT, 0.5f);       //transparency
                // Size and distance are both 6 pt converted to logical units.
                defaultShadowSet.SetFloat(40964, (int)HclParamType.FLOAT, (float)UnitConverter.PtToLogical(6f));           //size
                defaultShadowSet.SetFloat(40965, (int)HclParamType.FLOAT, 90);            //angle
                defaultShadowSet.SetFloat(40966, (int)HclParamType.FLOAT, (float)UnitConverter.PtToLogical(6f));           //distance
            }

            TalretecParameterSet set = new TalretecParameterSet((int)HccParameterSet.ID.SHADOW);
            // Each call clones into a fresh set, so callers can change or dispose the result
            // without touching the template.
            defaultShadowSet.Clone(set);
            return set;
        }
    }
}
