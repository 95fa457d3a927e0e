/*
 * Actors behind the conversion, help and about commands; each OnRun returns false to stop the
 * command. ConvertActor checks the OCR engine handle, the save folder and the OCR language in that
 * order. It then runs the conversion in a modal progress dialog and redraws the current page. The
 * per-format subclasses inherit that path unchanged, except the PDF actor, which first requires a
 * font file in the system Fonts folder.
 */
using System;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Hocr.Dlg;
using Hocr.View;

namespace Hocr.Actor
{
    class ConvertActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {

            if (args == null || args.Command == null)
            {
                return false;
            }

            // A zero handle means no OCR engine is loaded, so nothing can be converted.
            if (OcrManager.Instance.HocrEngine == IntPtr.Zero)
            {
                return false;
            }

            // When the stored save path cannot be initialised, the SavePath entry of the
            // conversion settings is used; if that key is absent, SavePath keeps its old value and
            // the existence check below decides.
            if (HocrManager.Instance.InitSavePath() == false)
            {
                string savePath = null;
                if (OcrManager.Instance.ConvertSettings.ContainsKey("SavePath"))
                {
                    OcrManager.Instance.ConvertSettings.TryGetValue("SavePath", out savePath);
                    OcrManager.Instance.SavePath = savePath;
                }
            }

            // A missing folder stops here with a warning, before the image view or any dialog is
            // touched.
            if(!Directory.Exists(OcrManager.Instance.SavePath))
            {
                string msg = HocrApp.StringManager.GetString("IDS_INVALID_SAVE_PATH", false);
                HocrApp.Framework.WarningMessage(msg, "", Talretec.Controls.Framework.MB_OK);

                return false;
            }

            // If the combo cannot be filled, Korean is used; otherwise the selected index is
            // looked up in DetectedLanguages, an empty entry aborts, and an index not in the map
            // leaves CurrentLanguage as it was.
            if (OcrManager.Instance.InitLanguageCombo(HocrApp.ControlEngine, HocrManager.Instance.SelectLanguageCombo) == false) {
                OcrManager.Instance.CurrentLanguage = "kor";
            } else if (OcrManager.Instance.DetectedLanguages.ContainsKey(HocrManager.Instance.SelectLanguageCombo.SelectedIndex)) {
                string lang = null;
                OcrManager.Instance.DetectedLanguages.TryGetValue(HocrManager.Instance.SelectLanguageCombo.SelectedIndex, out lang);
                if (!string.IsNullOrEmpty(lang)) {
                    OcrManager.Instance.CurrentLanguage = lang;
                } else {
                    return false;
                }
            }

            HocrViewManager.Instance.MainView.ImageView.Clear();

            // The command name and the per-image rotation angles go to the dialog, so the empty
            // format subclasses differ only through args.Command.Name.
            OcrConversionProgressDlg conversionProgressDlg = new OcrConversionProgressDlg(
                HocrApp.ControlEngine, args.Command.Name, false, HocrViewManager.Instance.RotateAngles);

            conversionProgressDlg.ShowDialog();

            conversionProgressDlg.Dispose();

            // The page at currentImageIndex is drawn again with its path and stored rotation,
            // because the view was cleared before the dialog.
            HocrViewManager.Instance.MainView.ImageView.DrawImage(
                OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex],
                HocrViewManager.Instance.ScaleX,
                HocrViewManager.Instance.ScaleY,
                HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex]);

            return true;
        }
    }

    class ConvertToHWPDlgActor : ConvertActor
    {
    }

    class ConvertToDOCXDlgActor : ConvertActor
    {
    }

    class ConvertToPPTXDlgActor : ConvertActor
    {
    }

    class ConvertToXLSXDlgActor : ConvertActor
    {
    }

    class ConvertToPDFDlgActor : ConvertActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            string fontPath = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            // Without this font the user is told, and answering No opens a download page in the
            // browser; either way the command returns false.
            if(!File.Exists($"{fontPath}{Path.DirectorySeparatorChar}HANBatang.ttf"))
            {
                string msg = HocrApp.StringManager.GetString("IDS_NotInstallFontMsg", ContainerType.UI, false);
                if (HocrApp.Framework.InfoMessage(msg, "", Talretec.Controls.Framework.MB_YESNO).Equals(Talretec.Controls.Framework.IDNO))
                {
                    string dramezaSite = "https://www.officesuite.example/cs_center/csDownload.do";
                    NativeMethods.ShellExecute(IntPtr.Zero, "open", "iexplore.exe", dramezaSite, null, ShowCommands.SW_SHOWNORMAL);
                }

                return false;
            }
            return base.OnRun(args);
        }
    }

    class ConvertToHTMLDlgActor : ConvertActor
    {
    }

    class ConvertToTXTDlgActor : ConvertActor
    {
    }

    class HelpDlgActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HelpUtil.DoHelp(HocrApp.ControlEngine, null, null);
            return true;
        }
    }

    class AboutDlgActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Hocr.Dlg.AboutDlg aboutDlg = new Hocr.Dlg.AboutDlg(HocrApp.ControlEngine);
            aboutDlg.ShowDialog();

            aboutDlg.Dispose();

            return true;
        }
    }
}
