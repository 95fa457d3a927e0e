/*
 * Provides the zone header with a colour read from the current frame's ZoneTextFill parameter set,
 * or null when no frame, helper or set exists.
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
    class TextFillZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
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

            TalretecParameterSet paraSet = helper.GetParameterSet(ParameterType.ZoneTextFill, -1, -1);
            if (null != (object)paraSet)
            {
                // The ColorInfo is built before the set is disposed, so it must not depend on the
                // set staying alive; reordering these two calls would read from a disposed set.
                colorInfo = ParameterSetUtil.ToColorInfo(paraSet);
                paraSet.Dispose();
                paraSet = null;
            }

            return colorInfo;
        }
    }
}
