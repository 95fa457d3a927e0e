/*
 * Fills an About dialog's parameter set with product details and product-folder details from
 * native helper calls, then shows the dialog modally. The set is disposed and cleared afterwards
 * on both the cancelled and the accepted path.
 */
using HwpAppModule;
using HwpEngineWrapper;
using Talretec.Office.Dlg;
using System.Collections;

namespace Hwp.Actor
{
    class AboutDlgActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            Talretec.Office.Dlg.AboutDlg dlg = new Talretec.Office.Dlg.AboutDlg(HwpApp.ControlEngine);

            dlg.Set = new BriraTor.TalretecParameterSet(0);
            // Slots 1 to 4 take the first four product-info entries in order, so the list must
            // hold at least four items or indexing throws.
            ArrayList lst = HwpAppModule.HwpNativeUtilFuncCaller.GetProductInfo();
            dlg.Set.SetString(1, lst[0].ToString());
            dlg.Set.SetString(2, lst[1].ToString());
            dlg.Set.SetString(3, lst[2].ToString());
            dlg.Set.SetString(4, lst[3].ToString());
            // Slots 5 to 11 take seven folder entries, so this list needs at least seven items.
            ArrayList lstFolder = HwpAppModule.HwpNativeUtilFuncCaller.GetProductFolderInfo();
            dlg.Set.SetString(5, lstFolder[0].ToString());
            dlg.Set.SetString(6, lstFolder[1].ToString());
            dlg.Set.SetString(7, lstFolder[2].ToString());
            dlg.Set.SetString(8, lstFolder[3].ToString());
            dlg.Set.SetString(9, lstFolder[4].ToString());
            dlg.Set.SetString(10, lstFolder[5].ToString());
            dlg.Set.SetString(11, lstFolder[6].ToString());

            bool? result = dlg.ShowDialog();

            // A false result returns 0. A true or null result falls through and returns 1.
            if (false == result)
            {
                dlg.Set.Dispose();
                dlg.Set = null;

                return 0;
            }

            dlg.Set.Dispose();
            dlg.Set = null;

            return 1;
        }
    }
}
