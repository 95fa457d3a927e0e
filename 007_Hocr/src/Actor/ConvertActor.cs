/*
 * Runs an OCR conversion on the current image. It checks that the engine and the save folder are
 * ready, picks the recognition language from the combo box, clears the view, shows the modal
 * progress dialog, then redraws the source image. The command name and the current rotation are
 * passed to the progress dialog. The format subclasses reuse this flow unchanged, except the PDF
 * one, which first requires a font file in the system fonts folder.
 */
using System;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hocr;
using Hocr.View;

namespace Hocr.Actor
{
    class ConvertActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Command == null)
                return false;

            // A zero engine handle means OCR is not available, so the command stops before it
            // touches any settings.
            if (OcrManager.Instance.HocrEngine == (IntPtr)0)
                return false;

            // When the save path list cannot be initialised, the save path falls back to the
            // SavePath entry of the convert settings, if that entry exists.
            if (HocrManager.Instance.InitSavePathList() == false)
            {
                string strPathName = null;
                if (OcrManager.Instance.ConvertSettings.ContainsKey("SavePath") == true)
                {
                    OcrManager.Instance.ConvertSettings.TryGetValue("SavePath", out strPathName);
                    OcrManager.Instance.SavePath = strPathName;
                }
            }

            if (!Directory.Exists(OcrManager.Instance.SavePath))
            {
                string hIS_INVALID_SAVE_PATH = HocrApp.StringManager.GetString("IDS_INVALID_SAVE_PATH");
                HocrApp.Framework.WarningMessage(hIS_INVALID_SAVE_PATH);

                return false;
            }

            // Index 0 and 2 map to Korean, 1 maps to English, and a negative index aborts; an
            // index above 2 leaves the current language as it was.
            if (HocrManager.Instance.InitLanguageCombo() == false)
            {
                OcrManager.Instance.CurrentLanguage = "kor";
            }
            else if (HocrManager.Instance.SelectLanguageCombo.SelectedIndex == 0 ||
                     HocrManager.Instance.SelectLanguageCombo.SelectedIndex == 2)
            {
                OcrManager.Instance.CurrentLanguage = "kor";
            }
            else if (HocrManager.Instance.SelectLanguageCombo.SelectedIndex == 1)
            {
                OcrManager.Instance.CurrentLanguage = "eng";
            }
            else if (HocrManager.Instance.SelectLanguageCombo.SelectedIndex < 0)
            {
                return false;
            }

            // 화면 지우기
            HocrViewManager.Instance.View.Clear();

            // Blocks until the progress dialog closes; the view was cleared above, so the image is
            // redrawn afterwards with the same scale and rotation.
            using (var tmpProgressDlg = new OcrConversionProgressDlg(HocrApp.ControlEngine, args.Command.Name, false, HocrViewManager.Instance.RotateAngle))
            {
                tmpProgressDlg.ShowDialog();
            }

            HocrViewManager.Instance.View.DrawImage(OcrManager.Instance.ImagePath, HocrViewManager.Instance.ScaleX, HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngle);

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
    class ConvertToPDFDlgActor : ConvertActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // 폰트 설치 여부 검사
            string windowsFontDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            string fontFile = windowsFontDirectory + Path.DirectorySeparatorChar + "HANBatang.ttf";

            // Without the font, the user is offered a download page in the browser; either answer
            // cancels the conversion.
            if (!File.Exists(fontFile))
            {
                string strMsgbox = HocrApp.StringManager.GetString("IDS_NotInstallFontMsg", (ContainerType)14, false);
                MessageResult iRet = HocrApp.Framework.InfoMessage(strMsgbox, "", MessageStyle.YESNO, null);

                if (iRet == MessageResult.YES)
                {
                    string url = "https://downloads.example/cs_center/csDownload.do";

                    Talretec.Controls.Native.NativeMethods.ShellExecute(new IntPtr(0), "open", "iexplore.exe", url, null, Talretec.Controls.Native.NativeMethods.ShowCommands.SW_SHOWNORMAL);
                    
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
}
