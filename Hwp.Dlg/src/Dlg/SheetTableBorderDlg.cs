/*
 * Table border dialog built from a shared border layout. The constructor registers control ids
 * with the base class's lists of forbidden methods, group buttons, normal buttons and collapsible
 * controls. After the base initialization has run, OnInitDialog hides six more labels and groups.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class SheetTableBorderDlg : Dialog
    {
        public SheetTableBorderDlg(Engine engine)
            : base(engine, "hwp_table_border_dlg.xml", "SheetTableBorderDlg")
        {
            // Group id passed to every AddGroupButton call below, so the four gradient buttons all
            // join the same group.
            int RADIO = 1;

            AddForbiddenMethod("TableBorderDlg::IDC_COMBO_TBF_LINE_WIDTH", "InsertItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_HATCHSTYLE", "AddItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_HATCHSTYLE", "InsertItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_LIST_GRADTYPE", "AddString");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_FILLAREA", "AddString");

            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD1", RADIO);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD2", RADIO);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD3", RADIO);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD4", RADIO);

            // Each of these two check boxes is registered both as a normal button and as a
            // visibility-collapse control.
            AddNormalButton("DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE");
            AddVisibilityCollapseControl("DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE");

            AddNormalButton("DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC");
            AddVisibilityCollapseControl("DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC");

            // AllControls is added last, after the individual ids above.
            AddVisibilityCollapseControl(AllControls);
        }

        protected override void OnInitDialog()
        {
            // Must run first so that the controls exist before Find looks them up.
            base.OnInitDialog();

            // Find's result is used without a null check, so each of these six ids must be found
            // in the loaded layout or the assignment throws.
            Find("DrawObjFillDlg::IDC_STATIC_ALPHA", true).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            Find("DrawObjFillDlg::IDC_STATIC_BF_APPLY_PAGE", true).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;

            Find("IDC_BorderFillSeparator", true).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            Find("IDC_BorderFillApplyGroup", true).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            Find("IDC_BorderFillAreaGroup", true).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            Find("IDC_CellBorderFillGroup", true).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }
    }
}
