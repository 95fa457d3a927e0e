/*
 * Enables the zoom-out command only when there is a layout manager with an open document and a
 * valid active view, and that view's content size is above MinContentSize. In every other case the
 * command is disabled.
 */
using Talretec.Controls.Widgets;
using BriraTor;
using Hwp.Updater;

namespace Hwp.Updater
{
    class ZoomDecUpdater : HwpUpdater
    {
        /// <summary>
        /// Lower bound for zoom out: a content size of 11 leaves the command enabled, while 10 or
        /// less disables it.
        /// </summary>
        private const int MinContentSize = 10;

        //----------------------------------------------------------------------------
        protected override bool OnIsEnabled()
        {
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            if (hwpFrame.LayoutManager == null) return false;
            if (hwpFrame.LayoutManager.DocCount == 0) return false;

            if (hwpFrame.LayoutManager.ActiveView == null) return false;
            if (hwpFrame.LayoutManager.ActiveView.IsValid() == false) return false;

            // The parameter set is disposed right after the content size is read, so the
            // comparison below uses only the local copy.
            TalretecParameterSet hPset = new TalretecParameterSet((int)Hwp._parameterset.ParameterSetID.HPARAMETER_VIEWSETTING);
            hwpFrame.LayoutManager.ActiveView.GetNative().GetHwpView().GetProperties(hPset);

            int contetnSize = hPset.GetUInt((int)Hwp._parameterset.PIT_UI.PIT_UI_CONTENTSIZE);
            hPset.Dispose();
            hPset = null;

            if (contetnSize <= MinContentSize)
                return false;

            return true;
        }
    }
}
