/*
 * Supplies the selected index of a select-editable widget, taken directly from chart parameter
 * item 40968 of the current frame.
 */
using HclAppModule;
using BriraTor;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class BubbleSizeUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// The result does not depend on id. Returns -1 when no frame, helper or parameter set is
        /// available, and 0 when the item is absent.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return -1;

            int sel = 0;
            if (paramSet.ItemExist(40968))
                sel = paramSet.GetInt(40968);

            paramSet.Dispose();
            paramSet = null;
            return sel;
        }
    }
}
