/*
 * Sheet list selection dialog that only passes its layout file and dialog name to the base class,
 * with no behavior of its own.
 */
using Talretec.Controls;
using Hwp.XControl;
namespace Hwp.Dlg
{
    sealed class SelectSheetListDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public SelectSheetListDlg(Engine engine)
            : base(engine, "hwp_select_sheet_list_dlg.xml", "SelectSheetListDlg")
        {
        }
    }
}
