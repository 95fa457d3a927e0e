/*
 * Sort dialog that registers AddString on three method controls through AddForbiddenMethod and
 * collapses a fixed set of check, edit and spin controls. It initializes the scrollbar's data with
 * null arguments.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;

namespace Hwp.Dlg
{
    internal sealed class SortTextDlg : Hwp.XControl.Dialog
    {
        public SortTextDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_sort_dlg.xml", "SortTextDlg")
        {
            AddForbiddenMethod("IDC_METHOD1", "AddString");
            AddForbiddenMethod("IDC_METHOD2", "AddString");
            AddForbiddenMethod("IDC_METHOD3", "AddString");

            AddVisibilityCollapseControl("IDC_CHECK_JASO");
            AddVisibilityCollapseControl("IDC_CHECK_FROMREAR");
            AddVisibilityCollapseControl("IDC_CHECK_JASO_REVERSE");
            AddVisibilityCollapseControl("IDC_CHECK_YEARBASE");
            AddVisibilityCollapseControl("IDC_EDIT_YEARBASE");
            AddVisibilityCollapseControl("IDC_SPIN_YEARBASE");
            AddVisibilityCollapseControl("IDC_SPIN_YEARBASE_DASH");
            AddVisibilityCollapseControl("IDC_EDIT_YEARBASEEND");
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            // Data1 of this control must hold a ScrollData. If it does not, the as cast yields
            // null and the Initialize call throws.
            if (view.Id == "IDC_SCROLLBAR_SORT")
            {
                (this.GetControlProperties(view.Id).Data1 as ScrollData).Initialize(null, null);
            }
        }
    }
}
