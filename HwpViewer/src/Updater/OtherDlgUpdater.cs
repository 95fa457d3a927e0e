/*
 * Small updaters for file, send and launcher commands. Four enablement updaters, plus
 * SendButtonUpdater through its DisableOnlineSeviceUpdater base, require the base answer first and
 * then turn their command off while the current frame is an OLE in-place server.
 * ShowLauncherUpdater applies the same OLE rule on update once a current frame with a launcher
 * exists. Two visibility updaters read the "TFOffice" and "DisableOnlineService" options, and the
 * empty Send... classes take all their behaviour from DisableOnlineSeviceUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using Talretec.Controls.Views;
using HwpAppModule;
using Talretec.Office.Util;

namespace Hwp.Updater
{
    class CloseDocumentUpdater : HwpUpdater
    {
        protected override bool OnIsEnabled()
        {
            // A false base answer wins; for example, base true with IsOleInPlaceServer true still
            // returns false.
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            // Reads HwpApp.FrameManager.CurrentFrame rather than the widget's engine, so the
            // answer follows whichever frame is current.
            return HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false;
        }
    }

    class ExitUpdater : HwpUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false;
        }
    }

    class XmlDocButtonUpdater : HwpUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false;
        }
    }

    class DaisyDocButtonUpdater : HwpUpdater
    {
        protected override void OnInitActionId()
        {
            // Same action id as SendButtonUpdater, so both updaters are bound to the same id.
            ActionId = 34824;
        }

        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false;
        }
    }

    class SendButtonUpdater : DisableOnlineSeviceUpdater
    {
        protected override void OnInitActionId()
        {
            ActionId = 34824;
        }

        protected override bool OnIsEnabled()
        {
            // Here base is DisableOnlineSeviceUpdater, so its check runs before the OLE test.
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false;
        }
    }

    class BrailleAndSendSeparatorUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Both options must be set to hide it; "TFOffice" alone or "DisableOnlineService"
            // alone leaves the separator shown.
            if (widget.Engine.Framework.IsOption("TFOffice") &&
                widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    class SendMailTextDlgUpdater : DisableOnlineSeviceUpdater
    {
    }

    class SendMailFileDlgUpdater : DisableOnlineSeviceUpdater
    {
    }

    class SendBrowserDlgUpdater : DisableOnlineSeviceUpdater
    {
    }

    class SendWebServerDlgUpdater : DisableOnlineSeviceUpdater
    {
    }

    class ShowLauncherUpdater : HwpUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // Frame and launcher are checked through the widget's FrameSite, while the OLE test
            // reads HwpApp.FrameManager. A missing frame or launcher disables the widget.
            if (widget.Engine.FrameSite.CurrentFrame != null && widget.Engine.FrameSite.CurrentFrame.Launcher != null)
            {
                if (HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false)
                {
                    widget.IsEnabled = true;
                }
                else
                {
                    widget.IsEnabled = false;
                }
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    class OnlineServiceUpdater : HwpUpdater, Talretec.Controls.IOptionalVisibility
    {
        public bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            // Hidden whenever "DisableOnlineService" is set, whatever "TFOffice" says.
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }
            return true;
        }
        protected override void OnVisible(Widget widget)
        {
            // The base handler runs first; the option test then sets the visibility last.
            base.OnVisible(widget);

            if (IsVisible(widget) == false)
            {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            widget.Visibility = AttrType.Visibility.Show;
        }
    }
}
