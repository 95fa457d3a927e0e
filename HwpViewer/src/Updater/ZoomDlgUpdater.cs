/*
 * Sets the caption of the status bar's zoom button from the active view's settings. The two MFit
 * zoom types show a localized fit label, the two VFit types show a width label, and any other type
 * shows the content size as a percentage. Nothing is read while the "ZoomInfo" field is hidden or
 * the active view is missing or invalid. The parameter set is created only after those checks, so
 * the early returns leave nothing to dispose.
 */
using System.Text;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;
using Hwp.Updater;

namespace Hwp.Updater
{
    // 줌 다이얼로그
    class ZoomDlgUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ZoomInfo") == false)
                return;

            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            if (hwpFrame.LayoutManager.ActiveView == null) return;
            if (hwpFrame.LayoutManager.ActiveView.IsValid() == false) return;

            TalretecParameterSet hPset = new TalretecParameterSet((int)Hwp._parameterset.ParameterSetID.HPARAMETER_VIEWSETTING);
            hwpFrame.LayoutManager.ActiveView.GetNative().GetHwpView().GetProperties(hPset);

            if (widget is Button)
            {
                // The zoom type is read into a long so that it compares directly with the
                // ZoomValue members cast to long below.
                long zoomValue = hPset.GetUInt((int)Hwp._parameterset.PIT_UI.PIT_UI_ZOOM_TYPE);

                Button button = (widget as Button);
                // Only the status bar's zoom field gets the figure as caption; the tool box and menu
                // items keep the command's, but the parameter set is still disposed.
                if (button != null && button.ContainerType == ContainerType.StatusBar)
                {
                    StringBuilder szString = new StringBuilder();
                    
                    // 화면 맞추기, 쪽 맞추기...
                    if (zoomValue == (long)Hwp._parameterset.ZoomValue.HwpView_Zoom_Page_MFit || zoomValue == (long)Hwp._parameterset.ZoomValue.HwpView_Zoom_PageCustom_MFit)
                    {
                        string value = HwpApp.StringManager.GetString("IDS_ZoomFit");
                        szString.AppendFormat("{0}", value);
                    }
                    else if (zoomValue == (long)Hwp._parameterset.ZoomValue.HwpView_Zoom_Page_VFit ||  zoomValue == (long)Hwp._parameterset.ZoomValue.HwpView_Zoom_PageCustom_VFit)
                    {
                        string value = HwpApp.StringManager.GetString("IDS_ZoomWidth");
                        szString.AppendFormat("{0}", value);
                    }
                    else
                    {
                        // The content size is read only in this branch. For example, a content
                        // size of 150 produces the caption "150%".
                        int contentSize = hPset.GetUInt((int)Hwp._parameterset.PIT_UI.PIT_UI_CONTENTSIZE);
                        szString.AppendFormat("{0}%", contentSize);
                    }

                    button.Caption = szString.ToString();
                }
            }

            // This is reached on every path after the view checks, whether or not a caption was
            // set, so the parameter set is always released.
            hPset.Dispose();
            hPset = null;
        }
    }
}
