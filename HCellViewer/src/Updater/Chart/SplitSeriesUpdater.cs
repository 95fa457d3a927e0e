/*
 * Maps chart parameter item 40972 of the current frame to a select index for a select-editable
 * widget. Failure to get the frame, helper or parameter set returns -1.
 */
using HclAppModule;
using BriraTor;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class SplitSeriesUpdater : HclSelectEditableUpdater
    {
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
            if (paramSet.ItemExist(40972))
            {
                int nPieType = paramSet.GetInt(40972);

                // Mapping: 0 and 3 give index 0, 4 gives 1, and 2 gives 2. Any other value, or an
                // absent item, leaves the default 0.
                if (nPieType == 0 || nPieType == 3)
                    sel = 0;
                else if (nPieType == 2)
                    sel = 2;
                else if (nPieType == 4)
                    sel = 1;
            }

            paramSet.Dispose();
            paramSet = null;
            return sel;
        }
    }
}
