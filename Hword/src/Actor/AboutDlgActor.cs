/*
 * Shows the modal About dialog after a DRM check on the command. Before the dialog opens, its
 * parameter set is filled with product and folder strings from the UI helper.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using HwordAppModule;

namespace Hword.Actor
{
    class AboutDlgActor : IActor
    {
        #region IActor Members

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns true only when ShowDialog returns true. A failed DRM check, a null UI helper, or
        /// a dialog closed with false or null all give false.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
                return false;

            var dlg = new AboutDlg(HwordApp.ControlEngine);
            dlg.Set = new BriraTor.TalretecParameterSet(0);


            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                dlg.Dispose();
                return false;
            }
            // Product entries 0 to 3 go to items 1 to 4, so the array must hold at least four
            // entries or the indexing throws.
            string[] productInfo = uiHelper.GetProductInfo();
            dlg.Set.SetString(1, productInfo[0]);
            dlg.Set.SetString(2, productInfo[1]);
            dlg.Set.SetString(3, productInfo[2]);
            dlg.Set.SetString(4, productInfo[3]);

            // Folder entries 0 to 5 fill items 5 to 9 and then item 11. Item 10 is not written
            // here, and the array needs at least six entries.
            string[] productFolderInfo = uiHelper.GetProductFolderInfo();
            dlg.Set.SetString(5, productFolderInfo[0]);
            dlg.Set.SetString(6, productFolderInfo[1]);
            dlg.Set.SetString(7, productFolderInfo[2]);
            dlg.Set.SetString(8, productFolderInfo[3]);
            dlg.Set.SetString(9, productFolderInfo[4]);
            dlg.Set.SetString(11, productFolderInfo[5]);

            bool? ret = dlg.ShowDialog();
            dlg.Dispose();
            return ret == true;
        }

        #endregion
    }

}
