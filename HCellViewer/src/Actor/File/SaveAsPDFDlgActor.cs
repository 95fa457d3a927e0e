/*
 * Saves the current document as PDF, either through the frame's local save-as-PDF option or to
 * Netffice storage. A document whose full name contains the Netffice server URL goes through a
 * Netffice save dialog when a session for the drive URL is found. Every other document takes the
 * local PDF save.
 */
using System.IO;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using BrineVo;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// Hcell 에서 PDF 로 저장을 하는 기능의 UI 액터
    /// HclApp.Instance.Current.ExecuteSaveAsPdfAction 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    /// 
    /// [PDF 로 저장]
    /// </summary>
    internal class SaveAsPDFDlgActor : HclFrameActor
    {
        protected override bool OnRun (RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            //Netffice Storage 일때
            string fullName = frame.GetDocumentFullName();
            // If Netffice is unusable or its protocol module fails to initialize, the method
            // returns false and does not try the local save. If only the session lookup fails, it
            // falls through to the local PDF save below.
            if ((!string.IsNullOrEmpty(fullName)) && fullName.Contains(HclApp.PathManager.NetfficeServerUrl))
            {
                NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();
                if (!netfficeUtilProxy.IsUsable())
                    return false;
                if (!netfficeUtilProxy.InitProtocolModule())
                    return false;
                if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
                {
                    return OpenNetfficeFileDialog();
                }
            }

            return frame.SaveDocument((uint)HclDef.SaveOption.SAVE_AS_TYPE_PDF, null, HclDef.HclFileType.HANCELL);
        }

        private bool OpenNetfficeFileDialog()
        {
            HclFrame frame = HclApp.Instance.Current;

            string fileName = Path.GetFileName(frame.GetDocumentFullName());
            // The default name is the document's file name with its extension replaced, e.g.
            // Sales.cell becomes Sales.pdf.
            fileName = Path.ChangeExtension(fileName, ".pdf");

            Hcl.Dialog.NetfficeFileDlg fileDlg = new Hcl.Dialog.NetfficeFileDlg(HclApp.ControlEngine, CommonNetfficeFileDlg.NetfficeDlgType.NetfficeDlgType_SaveAs, Marker);
            if (!fileDlg.IsUsable())
            {
                fileDlg.Dispose();
                return false;
            }

            string filter = HclApp.ControlEngine.StringManager.GetString("IDS_PDF_FILTER", false);
            fileDlg.AddFilter(filter);
            fileDlg.SetDefaultFileName(fileName);
            if (fileDlg.ShowDialog() == true)
            {
                string pathName = fileDlg.GetPathName();
                if (!string.IsNullOrEmpty(pathName))
                {
                    // The dialog is disposed before the save, so it is released whatever
                    // SaveDocument returns. A cancelled or empty selection is disposed further
                    // down and returns false.
                    fileDlg.Dispose();
                    fileDlg = null;
                    return frame.SaveDocument((uint)Hcl.Define.HclDef.SaveOption.SAVE_AS_TYPE_REMOTE, pathName, HclDef.HclFileType.PDF);
                }
            }
            fileDlg.Dispose();
            fileDlg = null;
            return false;
        }
    }
}
