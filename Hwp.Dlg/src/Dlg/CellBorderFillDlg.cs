/*
 * Sets up the combined cell border, diagonal and fill dialog from hwp_cell_border_dlg.xml, whose
 * controls carry page prefixes: CellBorderDlg::, CellDiagonalDlg:: and DrawObjFillDlg::. The
 * constructor first builds three lists of compat widget ids. It then registers forbidden methods,
 * a clone control, numbered button groups and collapsible controls with the base dialog.
 * OnInitDialog collapses five widgets once the base setup has run, and a user-defined method
 * switches which OUTER button instance is visible. IsProcessCompatChecking uses the three lists to
 * pass a listed widget only when the dialog id matches the id stored in the parameter set for that
 * widget's page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class CellBorderFillDlg : XControl.Dialog
    {
        /// <summary>
        /// InitCompatItems runs before any registration, so the three compat lists are filled by
        /// the time the constructor returns and stay filled for the dialog's lifetime.
        /// </summary>
        public CellBorderFillDlg(Engine engine)
            : base(engine, "hwp_cell_border_dlg.xml", "CellBorderFillDlg")
        {
            // This is the group number shared by each set of AddGroupButton calls. It is
            // incremented before each new set, giving 0 for GRAD1-4, 1 for BACKSLASH0-8, 2 for
            // SLASH0-8 and 3 for CENTERLINE0-3.
            int group = 0;

            InitCompatItems();

            // Ids are matched as full prefixed strings, so the line-width combo on the border page
            // and the one on the diagonal page each need their own InsertItem entry; the diagonal
            // one is registered further down.
            AddForbiddenMethod("CellBorderDlg::IDC_COMBO_CELLBF_LINE_WIDTH", "InsertItem");

            AddCloneControl("CellBorderDlg::IDC_BTN_CELLBF_OUTER");    // 스크립트에서 필요

            // The fill page's hatch style, gradation type and fill area lists each get their own
            // forbidden item-adding methods; the hatch combo is the only one with two entries.
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_HATCHSTYLE", "AddItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_HATCHSTYLE", "InsertItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_LIST_GRADTYPE", "AddString");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_FILLAREA", "AddString");
            // The four gradation buttons share group 0, the initial value of group.
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD1", group);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD2", group);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD3", group);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD4", group);
            // The picture-fill and include-in-document checkboxes are each registered twice, once
            // as a normal button and once as a collapsible control.
            AddNormalButton("DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE");
            AddVisibilityCollapseControl("DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE");
            AddNormalButton("DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC");
            AddVisibilityCollapseControl("DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC");

            AddForbiddenMethod("CellDiagonalDlg::IDC_COMBO_CELLBF_LINE_WIDTH", "InsertItem");

            ++group;
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH0", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH1", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH2", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH3", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH4", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH5", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH6", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH7", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH8", group);

            ++group;
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH0", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH1", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH2", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH3", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH4", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH5", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH6", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH7", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH8", group);

            ++group;
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE0", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE1", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE2", group);
            AddGroupButton("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE3", group);

            // This runs after the individual registrations above and passes AllControls, so the
            // whole control set is also registered as collapsible.
            AddVisibilityCollapseControl(AllControls);
        }

        protected override void OnInitDialog()
        {
            // The base initialization runs first. The five Find calls below then only change
            // visibility and touch no other dialog state.
            base.OnInitDialog();
            Find("DrawObjFillDlg::IDC_STATIC_ALPHA", true).Visibility = AttrType.Visibility.Collapse;
            Find("DrawObjFillDlg::IDC_STATIC_BF_APPLY_PAGE", true).Visibility = AttrType.Visibility.Collapse;
            Find("IDC_BorderFillSeparator", true).Visibility = AttrType.Visibility.Collapse;
            Find("IDC_BorderFillApplyGroup", true).Visibility = AttrType.Visibility.Collapse;
            Find("IDC_BorderFillAreaGroup", true).Visibility = AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Only UDM_RealyoutForCellZone is handled. It collapses OUTER#1 and shows OUTER#2, then
        /// returns true. Any other method name returns false, meaning it is not handled here.
        /// </summary>
        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_RealyoutForCellZone")
            {
                Find("CellBorderDlg::IDC_BTN_CELLBF_OUTER#1", true).Visibility = AttrType.Visibility.Collapse;
                Find("CellBorderDlg::IDC_BTN_CELLBF_OUTER#2", true).Visibility = AttrType.Visibility.Show;

                return true;
            }
            return false;
        }

        // >> SHOW COMPAT
        private List<string> diagonal_CompatItems { get; set; }
        /// <summary>
        /// These are border-page ids, checked against string item 28930 of Set in
        /// IsProcessCompatChecking.
        /// </summary>
        private List<string> border_CompatItems { get; set; }
        /// <summary>
        /// These are fill-page ids, checked against item 28929. Unlike the other two lists, a match
        /// here can only reject a widget; otherwise it falls through to the final true.
        /// </summary>
        private List<string> fill_CompatItems { get; set; }

        /// <summary>
        /// Each list is built only while it is still null, so repeated calls leave existing lists
        /// alone. Entries must equal widget.Id exactly, because Contains does a plain string
        /// comparison, and an id spelled differently is treated as not listed.
        /// </summary>
        private void InitCompatItems()
        {
            // The diagonal list holds the picker, line width and line colour, then the slash,
            // backslash and centerline buttons numbered from 1. The 0-numbered buttons grouped in
            // the constructor are not in this list.
            if (diagonal_CompatItems == null)
            {
                diagonal_CompatItems = new List<string>();
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BOARDER_PICKER");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_COMBO_CELLBF_LINE_WIDTH");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_CELLBF_LINE_COLOR");

                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH1");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH2");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH3");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH4");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH5");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH6");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH7");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH8");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_SLASH4"); // CELLBF_SLASH1_C

                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH1");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH2");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH3");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH4");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH5");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH6");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH7");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_BACKSLASH8");

                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE1");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE2");
                diagonal_CompatItems.Add("CellDiagonalDlg::IDC_BTN_CELLBF_CENTERLINE3");
            }

            // The border list holds the picker, line width, line colour and the
            // IDC_CHECK_CELLBF_97UI checkbox.
            if (border_CompatItems == null)
            {
                border_CompatItems = new List<string>();
                border_CompatItems.Add("CellBorderDlg::IDC_BOARDER_PICKER");
                border_CompatItems.Add("CellBorderDlg::IDC_COMBO_CELLBF_LINE_WIDTH");
                border_CompatItems.Add("CellBorderDlg::IDC_CELLBF_LINE_COLOR");
                border_CompatItems.Add("CellBorderDlg::IDC_CHECK_CELLBF_97UI");
            }

            if (fill_CompatItems == null)
            {
                fill_CompatItems = new List<string>();
                fill_CompatItems.Add("DrawObjFillDlg::IDC_RADIO_WINDOW_BRUSH");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_FILL_FACECOLOR");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_FILL_HATCHCOLOR");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_COMBO_HATCHSTYLE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_RADIO_GRADATION");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_FIRSTCOLOR");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_LASTCOLOR");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_LIST_GRADTYPE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_GRAD1");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_GRAD2");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_GRAD3");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_GRAD4");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_WIDTH_CENTER");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_HEIGHT_CENTER");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_SLOPE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_STEP");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_STEP_CENTER");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_COMBO_PICTURE_FILE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_BUTTON_OPEN_IMAGE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_COMBO_PICTURE_FILLTYPE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_COMBO_PICTURE_EFFECT");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_BRIGHTNESS");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_SPIN_CONTRAST");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_RADIO_PAGEBF_APPLYPAGE_ODD");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_RADIO_PAGEBF_APPLYPAGE_EVEN");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_RADIO_PAGEBG_EXCLUDE_1STPAGE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_RADIO_PAGEBG_ONLY1STPAGE");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_COMBO_FILLAREA");
                fill_CompatItems.Add("DrawObjFillDlg::IDC_CHECK_WATERMARK");
            }
        }

        /// <summary>
        /// Returns whether compat checking proceeds for widget under dlgId. A null or empty dlgId
        /// passes every widget. A listed widget passes only if dlgId equals the string in Set for
        /// its page list: 28931 diagonal, 28930 border, 28929 fill. Unlisted widgets always pass.
        /// Example: CellBorderDlg::IDC_CELLBF_LINE_COLOR with dlgId "A" returns true only when
        /// Set.GetString(28930) is "A".
        /// </summary>
        public override bool IsProcessCompatChecking(string dlgId, Widget widget)
        {
            if (dlgId == null || dlgId.Length == 0)
                return true;

            if (diagonal_CompatItems != null && diagonal_CompatItems.Contains(widget.Id))
            {
                // With no Set, the comparison is against String.Empty. The non-empty dlgId
                // reaching this point never equals it, so the listed widget returns false.
                string diagonalDlgId = Set != null ? Set.GetString(28931) : String.Empty;
                if (dlgId != diagonalDlgId)
                    return false;
                else    // 이 Item은 출력되어야 될 dlg면 리턴한다
                    return true;
            }

            // The three lists use different id prefixes, so at most one of these branches can
            // match a given widget and their order does not change the result.
            if (border_CompatItems != null && border_CompatItems.Contains(widget.Id))
            {
                string borderDlgId = Set != null ? Set.GetString(28930) : String.Empty;
                if (dlgId != borderDlgId)
                    return false;
                else
                    return true;
            }

            if (fill_CompatItems != null && fill_CompatItems.Contains(widget.Id))
            {
                string fillDlgId = Set != null ? Set.GetString(28929) : String.Empty;
                if (dlgId != fillDlgId)
                    return false;
            }

            // Reached by unlisted widgets and by fill widgets whose dialog id matched.
            return true;
        }
        // << SHOW COMPAT
    }
}
