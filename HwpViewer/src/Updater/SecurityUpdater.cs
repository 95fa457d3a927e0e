/*
 * Seven updaters for certificate, distribution and security-document commands share one rule: the
 * widget is hidden while the "TFOffice" framework option is set and shown otherwise.
 * FileSaveAsCertEncDlgUpdater, FileDistributeDlgUpdater and FileSaveAsSecurityDocDlgUpdater also
 * look up their own separator by id in the widget's parent and give it the same visibility, so
 * command and separator change together. None of them call the base OnVisible, so the option alone
 * decides.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using Talretec.Office.Util;
using HwpAppModule;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class FileSaveAsCertEncDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Looked up before the option test so both branches can update it; when Find returns
            // null, only the widget changes.
            ITalretecView separator = widget.Parent.Find("IDC_FileSaveAsCertEncDlgSeparator", false);

            // Example: with "TFOffice" set, the widget and separator are both hidden; without it,
            // both are shown.
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
                if (separator != null)
                {
                    separator.Visibility = AttrType.Visibility.Hide;
                }
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
                if (separator != null)
                {
                    separator.Visibility = AttrType.Visibility.Show;
                }
            }
        }
    }

    class FileSaveAsCertSigDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Same option test as above, with no separator to keep in step.
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    class CertSigValidateDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Same rule as FileSaveAsCertSigDlgUpdater, with no separator.
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    class FileDistributeDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Uses the separator id for this command; the widget and the separator always end in
            // the same state.
            ITalretecView separator = widget.Parent.Find("IDC_FileDistributeDlgSeparator", false);

            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
                if (separator != null)
                {
                    separator.Visibility = AttrType.Visibility.Hide;
                }
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
                if (separator != null)
                {
                    separator.Visibility = AttrType.Visibility.Show;
                }
            }
        }
    }

    class FileDistributeEditDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // No separator here; only the widget follows the option.
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    class FileDistributeChangeDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Same rule as FileDistributeEditDlgUpdater.
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    class FileSaveAsSecurityDocDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // The separator id is specific to this command; a null lookup leaves out the separator
            // step.
            ITalretecView separator = widget.Parent.Find("IDC_FileSaveAsSecurityDocDlgSeparator", false);

            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
                if (separator != null)
                {
                    separator.Visibility = AttrType.Visibility.Hide;
                }
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
                if (separator != null)
                {
                    separator.Visibility = AttrType.Visibility.Show;
                }
            }
        }
    }
}
