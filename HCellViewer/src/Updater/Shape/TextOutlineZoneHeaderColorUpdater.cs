/*
 * Provides the zone header with a colour read from the current frame's TextToolbarLineStyle
 * parameter set, or null when no frame, helper or set exists.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class TextOutlineZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        protected override ColorInfo GetColorInfo()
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

            ColorInfo colorInfo = null;

            // This matches the fill variant except for the parameter type. As there, the set is
            // converted first and then disposed.
            TalretecParameterSet paraSet = helper.GetParameterSet(ParameterType.TextToolbarLineStyle, -1, -1);
            if (null != (object)paraSet)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(paraSet);
                paraSet.Dispose();
                paraSet = null;
            }

            return colorInfo;
        }
    }
}
