/*
 * Works out whether toolbar and status-bar widgets are enabled, and what they show, from shared
 * state. That state is whether the image view has a page loaded, the page list and current index
 * in OcrManager, the zoom in HocrViewManager, and whether converter files sit next to the
 * application. Update is the single entry point: it sets IsEnabled from OnIsEnabled, then calls
 * OnVisible, then OnUpdate. The navigation, transformation and conversion groups each put their
 * rule in one base class, and empty subclasses inherit it unchanged. The only cached values are
 * the static converter paths; every other check rereads live state on each call.
 */
using System;
using System.IO;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hocr.View;

namespace Hocr.Updater
{
    /// <summary>
    /// Base for toolbar command state. Update applies enabled state, then visibility, then content,
    /// in that order. Subclasses override only the hooks they need.
    /// </summary>
    class HocrUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            // With a null widget no hook runs at all, not even OnIsEnabled.
            if (widget == null)
            {
                return;
            }

            // OnUpdate runs even when OnIsEnabled returned false, so a disabled widget still has
            // its content refreshed. Because OnVisible runs before OnUpdate, OnUpdate can
            // overwrite what OnVisible set.
            widget.IsEnabled = OnIsEnabled();
            OnVisible(widget);
            OnUpdate(widget, flag);
        }
        /// <summary>
        /// By default a command is always enabled and its visibility and content are left
        /// untouched.
        /// </summary>
        protected virtual bool OnIsEnabled()
        {
            return true;
        }
        protected virtual void OnVisible(Widget widget)
        {
        }
        protected virtual void OnUpdate(Widget widget, int flag)
        {
        }
    }

    /// <summary>
    /// Shared by ChangeOrderUpdater and the page-number widgets, which need a loaded page but not a
    /// particular position in the list.
    /// </summary>
    class MoveImageUpdater : HocrUpdater
    {
        protected override bool OnIsEnabled()
        {
            // Page navigation is enabled only with a loaded page and at least two pages in the
            // list.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false ||
                OcrManager.Instance.imagePaths.Length <= 1)
            {
                return false;
            }

            return true;
        }
    }
    class PrevImageUpdater : HocrUpdater
    {
        protected override bool OnIsEnabled()
        {
            // The first-page check comes on top of the MoveImageUpdater rule. With 3 pages, index
            // 0 disables the button, while index 1 or 2 enables it.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false ||
                OcrManager.Instance.imagePaths.Length <= 1 ||
                OcrManager.Instance.currentImageIndex == 0)
            {
                return false;
            }

            return true;
        }
    }
    class NextImageUpdater : HocrUpdater
    {
        protected override bool OnIsEnabled()
        {
            // With 3 pages the last index is 3 - 1 = 2, so index 2 disables the button. A single
            // page already fails the length check, so Prev and Next are both off.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false ||
                OcrManager.Instance.imagePaths.Length <= 1 ||
                OcrManager.Instance.currentImageIndex == OcrManager.Instance.imagePaths.Length - 1)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// These empty subclasses copy their parent's rule: jump-to-first is off on the first page and
    /// jump-to-end is off on the last, just like Prev and Next.
    /// </summary>
    class ChangeOrderUpdater : MoveImageUpdater
    {
    }
    class FirstImageUpdater : PrevImageUpdater
    {
    }
    class EndImageUpdater : NextImageUpdater
    {
    }

    /// <summary>
    /// Writes the current page number into an Edit box. A widget of any other type is left
    /// unchanged.
    /// </summary>
    class CurrentImageIndexUpdater : MoveImageUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Edit edit = widget as Edit;

            if (edit == null)
            {
                return;
            }

            // With no page loaded, the page-number box is emptied rather than showing a stale
            // number. The displayed number is 1-based.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false)
            {
                edit.Text = string.Empty;
                return;
            }

            // currentImageIndex 0 is shown as "1", and index 2 as "3".
            edit.Text = (OcrManager.Instance.currentImageIndex + 1).ToString();
        }
    }

    /// <summary>
    /// Shows the total page count next to the page-number box, in the form "/ N".
    /// </summary>
    class TotalImageCountUpdater : MoveImageUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Label label = widget as Label;

            if (label == null)
            {
                return;
            }

            // With no page the caption is not touched here, because OnVisible has already cleared
            // it.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage)
            {
                // Three paths in imagePaths give the caption "/ 3".
                label.Caption = string.Format("/ {0}", OcrManager.Instance.imagePaths.Length);
            }
        }

        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
            {
                return;
            }

            Label label = widget as Label;

            if (label == null)
            {
                return;
            }

            // With no page, the caption is cleared and the label's visibility is left as it is
            // (None changes nothing). The count itself is written in OnUpdate, which runs after this.
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false)
            {
                label.Caption = string.Empty;
                label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.None;
            }
            else
            {
                label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
        }
    }

    /// <summary>
    /// Zoom, rotation and the zoom dialog all inherit this single rule: they are enabled only while
    /// a page is loaded.
    /// </summary>
    class TransformationUpdater : HocrUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false)
            {
                return false;
            }

            return true;
        }
    }

    class ZoomDecUpdater : TransformationUpdater
    {
    }
    class ZoomIncUpdater : TransformationUpdater
    {
    }
    class Zoom100Updater : TransformationUpdater
    {
    }
    class StatusBarZoomSliderUpdater : TransformationUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Slider slider = widget as Slider;

            if (slider == null)
            {
                return;
            }

            // The slider and the percentage button follow ScaleX only. The scales are always set
            // equal, so ScaleY matches.
            slider.Cur = HocrViewManager.Instance.ScaleX;
        }
    }
    class StatusBarZoomDlgUpdater : TransformationUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Button btn = widget as Button;

            if (btn == null)
            {
                return;
            }

            // Rounded for display only, so a scale of 47.5 shows as "48%".
            btn.Caption = string.Format("{0}%", Math.Round(HocrViewManager.Instance.ScaleX));
        }
    }

    class ZoomDlgUpdater : TransformationUpdater
    {
    }

    class ImageRotate270Updater : TransformationUpdater
    {
    }
    class ImageRotate90Updater : TransformationUpdater
    {
    }

    class ConvertUpdater : HocrUpdater
    {
        /// <summary>
        /// Static, so it is built once and shared by every ConvertUpdater subclass that calls
        /// IsExistTalretecPdfSdk.
        /// </summary>
        private static StringBuilder s_TalretecPdfSdkPath;

        /// <summary>
        /// Conversion needs a loaded page and at least one detected language.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (HocrViewManager.Instance.MainView.ImageView.HasImage == false)
            {
                return false;
            }

            // A page with no detected languages cannot be converted, so a count of zero disables
            // every conversion command.
            if (OcrManager.Instance.DetectedLanguages.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The SDK folder must exist and contain at least one file. The path is built once and
        /// cached, but the disk is checked on every call.
        /// </summary>
        protected bool IsExistTalretecPdfSdk()
        {
            if (s_TalretecPdfSdkPath == null)
            {
                // The path is the application base directory, a separator and the folder name,
                // joined in that order.
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                s_TalretecPdfSdkPath = new StringBuilder();
                s_TalretecPdfSdkPath.Append(baseDirectory);
                s_TalretecPdfSdkPath.Append(Path.DirectorySeparatorChar);
                s_TalretecPdfSdkPath.Append("TalretecPdfSdk");
            }

            // The existence test comes first, so GetFiles is never called on a missing folder.
            // GetFiles counts only files directly in the folder, so a folder holding nothing but
            // subfolders fails the check.
            if (new DirectoryInfo(s_TalretecPdfSdkPath.ToString()).Exists == false ||
                Directory.GetFiles(s_TalretecPdfSdkPath.ToString()).Length == 0)
            {
                return false;
            }

            return true;
        }
    }

    class ConvertToHWPDlgUpdater : ConvertUpdater
    {
        /// <summary>
        /// These are built lazily on the first OnIsEnabled call and reused afterwards. File.Exists
        /// is still asked on every call, so adding or removing the executables takes effect at the
        /// next update.
        /// </summary>
        private static StringBuilder s_ConverterPath;
        private static StringBuilder s_HwpPath;

        protected override bool OnIsEnabled()
        {
            if (s_HwpPath == null)
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                s_HwpPath = new StringBuilder();
                s_HwpPath.Append(baseDirectory);
                s_HwpPath.Append(Path.DirectorySeparatorChar);
                s_HwpPath.Append("Hwp.exe");
            }

            // HWP export needs both executables next to the application. They are checked before
            // the common conversion conditions.
            if (File.Exists(s_HwpPath.ToString()) == false)
            {
                return false;
            }

            if (s_ConverterPath == null)
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                s_ConverterPath = new StringBuilder();
                s_ConverterPath.Append(baseDirectory);
                s_ConverterPath.Append(Path.DirectorySeparatorChar);
                s_ConverterPath.Append("HpdfHwpConverter.exe");
            }

            if (File.Exists(s_ConverterPath.ToString()) == false)
            {
                return false;
            }

            // The common page-and-language rule from ConvertUpdater is applied only after both
            // executables are found.
            return base.OnIsEnabled();
        }
    }
    class ConvertToDOCXDlgUpdater : ConvertUpdater
    {
        protected override bool OnIsEnabled()
        {
            // DOCX, PPTX and XLSX export first need the PDF SDK folder to be present and
            // non-empty.
            if (IsExistTalretecPdfSdk() == false)
            {
                return false;
            }

            return base.OnIsEnabled();
        }
    }
    class ConvertToPPTXDlgUpdater : ConvertUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (IsExistTalretecPdfSdk() == false)
            {
                return false;
            }

            return base.OnIsEnabled();
        }
    }
    class ConvertToXLSXDlgUpdater : ConvertUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (IsExistTalretecPdfSdk() == false)
            {
                return false;
            }

            return base.OnIsEnabled();
        }
    }
    /// <summary>
    /// PDF, HTML and TXT export have no extra file requirement and use only the page-and-language
    /// rule.
    /// </summary>
    class ConvertToPDFDlgUpdater : ConvertUpdater
    {
    }
    class ConvertToHTMLDlgUpdater : ConvertUpdater
    {
    }
    class ConvertToTXTDlgUpdater : ConvertUpdater
    {
    }
}
