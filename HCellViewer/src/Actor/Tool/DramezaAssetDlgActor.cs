/*
 * Shows the content download dialog after two checks, a DRM check for this command against the
 * frame window and a web browser check. It then opens the file the dialog saved, if any.
 */
using Hcl.Dialog;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using HclEngineWrapper;
using HclAppModule;
using System;

namespace Hcl.Actor.Tool
{
    class DramezaAssetDlgActor : IActor
    {
        public bool Run(RunEventArgs args)
        {
            if (!HclDRMManagerProxy.Instance.CheckActionExecute(args.Command.Name,
                                                          HclApp.Instance.Current.FrameWindow.GetWindowHandle(true)))
                return false;

            if (!DramezaAssetWrapper.IsInstalledWebBrowser("IDS_DramezaAsset"))
                return false;
			
			HcellContentsDownloadDlg hcellContentsDownloadDlg = new HcellContentsDownloadDlg(HclDlgApp.ControlEngine);
            hcellContentsDownloadDlg.ShowDialog();         
            // A null or empty savePath opens nothing, but the method still returns true.
            if (!String.IsNullOrEmpty(hcellContentsDownloadDlg.savePath))
            {
                string path = hcellContentsDownloadDlg.savePath;
                HclFileManager.Instance.OpenDocument(null, path, 0, 1, null);
            }
            
            // The dialog is disposed whether or not a file was opened.
            hcellContentsDownloadDlg.Dispose();
            hcellContentsDownloadDlg = null;

            return true;
        }
        public void Dispose()
        {

        }
    }
}
