/*
 * Drives the status bar's zoom slider, zoom button and add-on count label, plus the checkable menu
 * items that toggle status bar elements. All of these read from the current HslFrame. The
 * visibility overrides hide the zoom and add-on widgets in print preview and otherwise follow the
 * matching flag in frame.StatusBarState. The menu updaters report those same flags as their
 * checked state, so a widget and its menu item read one shared flag. Captions are rebuilt on each
 * update from the UI helper, the add-on manager and string resources. A missing frame makes
 * checked queries return false and makes the other overrides return without touching the widget.
 */
using System.Text;
using Talretec.Controls.Widgets;
using BrineVo;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.StatusBar
{
    class StatusBarZoomSliderUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Hidden in print preview. In other layouts it is shown only while the slider flag in
        /// StatusBarState is set. A missing frame returns early and leaves visibility as it is.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutPrintPreview)
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                if (frame.StatusBarState.IsStatusBarZoomInOutSliderMenu)
                {
                    widget.Visibility = AttrType.Visibility.Show;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Hide;
                }
            }
        }

        /// <summary>
        /// Sets the slider's maximum by layout: 200 in the slide sorter and 400 in other layouts.
        /// This happens before base.OnUpdate runs, so the base update works against the new range.
        /// A non-Slider widget or a missing frame skips the base update as well.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Slider slider = widget as Slider;
            if (slider == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutSlideSorter)
            {
                slider.Max = 200;
            }
            else
            {
                slider.Max = 400;
            }
            base.OnUpdate(widget, flag);
        }
    }

    class StatusBarZoomDlgUpdater : HslUpdater
    {
        /// <summary>
        /// Same print-preview and flag rule as the slider, but using the zoom in/out menu flag.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutPrintPreview)
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                if (frame.StatusBarState.IsStatusBarZoomInOutMenu)
                {
                    widget.Visibility = AttrType.Visibility.Show;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Hide;
                }
            }
        }

        /// <summary>
        /// Shows the helper's zoom as a percent caption, so 75 becomes "75%". Without a button,
        /// frame or helper the caption is left as it was.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uihelper = frame.GetUIHelper();
            if (uihelper == null)
            {
                return;
            }

            StringBuilder zoom = new StringBuilder();
            zoom.AppendFormat("{0}%", uihelper.GetZoom());
            button.Caption = zoom.ToString();
        }
    }

    class StatusBarAddOnCountUpdater : HslUpdater
    {
        /// <summary>
        /// In layouts other than print preview with the flag set, the label is still hidden when no
        /// independent add-on module is enabled, so it hides whenever the count is zero.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutPrintPreview)
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                if (frame.StatusBarState.IsStatusBarAddonCountMenu)
                {
                    uint enabled = AddonManagerUtilProxy.GetEnabledModuleCount(AddonModuleProgramType.INDEPENDENT);
                    if (enabled == 0)
                    {
                        widget.Visibility = AttrType.Visibility.Hide;
                        return;
                    }
                    widget.Visibility = AttrType.Visibility.Show;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Hide;
                }
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label == null)
            {
                return;
            }

            // The count is read again here rather than shared with OnVisible, so the caption
            // reflects the module count at update time.
            uint enableCount = AddonManagerUtilProxy.GetEnabledModuleCount(AddonModuleProgramType.INDEPENDENT);

            string format = HslApp.StringManager.GetString("IDS_StatusBarAddonCountFormat");

            // The count, passed as text, fills placeholder {0} of the format read from the
            // IDS_StatusBarAddonCountFormat resource.
            label.Caption = string.Format(format, enableCount.ToString());
        }
    }

    class StatusBarPageInfoMenuUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Runs the base checkable update only once the frame and helper exist. It then rewrites
        /// the caption as the page-info label, two spaces and the helper's page info in square
        /// brackets.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uihelper = frame.GetUIHelper();
            if (uihelper == null)
            {
                return;
            }

            base.OnUpdate(widget, flag);

            MenuItemBase item = widget as MenuItemBase;
            if (item == null)
            {
                return;
            }

            item.Caption = string.Format("{0}  [{1}]", HslApp.StringManager.GetString("IDS_PageInfo"), uihelper.GetStatusBarPageInfo());
        }

        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarPageInfoMenu;
        }
    }

    class StatusBarMasterNameMenuUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Same order as the page-info item: base update first, then the master-name label, two
        /// spaces and the helper's master name in square brackets.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uihelper = frame.GetUIHelper();
            if (uihelper == null)
            {
                return;
            }

            base.OnUpdate(widget, flag);

            MenuItemBase item = widget as MenuItemBase;
            if (item == null)
            {
                return;
            }

            item.Caption = string.Format("{0}  [{1}]", HslApp.StringManager.GetString("IDS_MasterName"), uihelper.GetStatusBarMasterName());
        }

        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarMasterNameMenu;
        }
    }

    class StatusBarSlideNoteModeMenuUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Each remaining menu updater reports one StatusBarState flag as its checked state and
        /// returns false when no frame is current.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarSlideNoteMenu;
        }
    }

    class StatusBarViewModeMenuUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarViewModeMenu;
        }
    }

    class StatusBarZoomFitMenuUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarZoomFitMenu;
        }
    }

    class StatusBarZoomInOutSliderMenuUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Reads the same flag that StatusBarZoomSliderUpdater.OnVisible tests, so the slider's
        /// visibility and this item's check mark come from one value.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarZoomInOutSliderMenu;
        }
    }

    class StatusBarZoomInOutMenuUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarZoomInOutMenu;
        }
    }

    class StatusBarAddOnCountMenuUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Reads the flag that StatusBarAddOnCountUpdater.OnVisible tests, though the label can
        /// stay hidden while this item is checked if the enabled module count is zero.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.StatusBarState.IsStatusBarAddonCountMenu;
        }
    }
}
