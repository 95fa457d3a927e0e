/*
 * Builds the page-setup property sheet from a basic page and a line-grid page. On opening it can
 * jump to a page index given in the parameter set.
 */
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.UI;

namespace Hwp.Dlg
{
    internal sealed class SetupPaperDlg : PropertySheetDialog
    {
        const int PageInitialTabIndexID = 28687;

        public SetupPaperDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_setup_paper_dlg.xml")
        {
            SetDialogSettingGuid(3400625362u, 22142, 20211, 177, 254, 207, 88, 113, 163, 30, 3);

            // The order of these calls sets the page indexes: 0 is the basic page and 1 is the
            // line-grid page.
            Sheet.AddPage(new SetupPaperDlg_Basic());
            Sheet.AddPage(new SetupPaperDlg_LineGrid());
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The initial tab is selected only when the item is present. Remembering the last page
            // is then turned off, so the requested page is not replaced by the one shown last
            // time.
            if (Set.ItemExist(PageInitialTabIndexID))
            {
                uint pageIndex = (uint)Set.GetUInt(PageInitialTabIndexID);

                Sheet.SetSelectPageIndex((int)pageIndex);
                Sheet.SetRememberLastPage(false);
            }
        }
    }
}
