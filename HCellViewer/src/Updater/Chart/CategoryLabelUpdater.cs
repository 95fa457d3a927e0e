/*
 * Reports a checkbox state from chart parameter item 40976 of the current frame. The box counts as
 * checked unless the item exists and reads 0, so an absent item gives true. A missing frame,
 * helper or parameter set gives false.
 */
using HclAppModule;
using BriraTor;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class CategoryLabelUpdater : HclCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return false;

            bool fChecked = true;
            if (paramSet.ItemExist(40976) && paramSet.GetUInt(40976) == 0)
                fChecked = false;
            paramSet.Dispose();
            paramSet = null;

            return fChecked;
        }
    }
}
