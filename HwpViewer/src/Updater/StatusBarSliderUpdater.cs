/*
 * Moves the status bar zoom slider to the active view's content size, which is read from the
 * view's settings parameter set. The read is skipped when the "ZoomInfo" field is hidden, there is
 * no layout manager, no document is open, or the active view is not valid.
 */
using Talretec.Controls.Widgets;
using BriraTor;
using Hwp.Updater;

namespace Hwp.Updater
{
    class StatusBarSliderUpdater: HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ZoomInfo") == false)
                return;

            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            if (hwpFrame.LayoutManager == null)
                return;

            if (hwpFrame.LayoutManager.DocCount == 0)
                return;

            if (hwpFrame.LayoutManager.ActiveView.IsValid() == false)
                return;

            // The parameter set is filled by the native view and disposed right after the single
            // value is read, before the slider is touched.
            TalretecParameterSet hPset = new TalretecParameterSet((int)Hwp._parameterset.ParameterSetID.HPARAMETER_VIEWSETTING);
            hwpFrame.LayoutManager.ActiveView.GetNative().GetHwpView().GetProperties(hPset);

            int contentSize = hPset.GetUInt((int)Hwp._parameterset.PIT_UI.PIT_UI_CONTENTSIZE);
            hPset.Dispose();
            hPset = null;

            if (widget is Slider)
                (widget as Slider).Cur = contentSize;
        }
    }
}
