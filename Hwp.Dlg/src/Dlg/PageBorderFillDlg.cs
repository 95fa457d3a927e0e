/*
 * Builds the page border and background dialog from hwp_page_border_fill_dlg.xml and decides, per
 * widget, whether compatibility checking applies. The constructor fills fill_CompatItems with the
 * fill-page control ids and registers forbidden methods, the four gradient buttons in group 1, two
 * normal buttons and all controls for collapse handling. OnInitDialog collapses the cell
 * border/fill group. IsProcessCompatChecking lets a listed fill control take part only when the
 * requested dialog id equals the id read from Set; unlisted controls and an empty dialog id always
 * pass.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    /// <summary>
    /// 쪽 테두리/배경.
    /// </summary>
    /// 
    /// <remarks>
    /// Compatibility=true 인 옵션 목록 : 
    /// PageBorderFillDlg, 
    /// DrawObjFillDlg::IDC_RADIO_WINDOW_BRUSH, 
    /// DrawObjFillDlg::IDC_BUTTON_FILL_FACECOLOR, 
    /// DrawObjFillDlg::IDC_BUTTON_FILL_HATCHCOLOR, 
    /// DrawObjFillDlg::IDC_COMBO_HATCHSTYLE, 
    /// DrawObjFillDlg::IDC_RADIO_GRADATION, 
    /// DrawObjFillDlg::IDC_BUTTON_FIRSTCOLOR, 
    /// DrawObjFillDlg::IDC_BUTTON_LASTCOLOR, 
    /// DrawObjFillDlg::IDC_LIST_GRADTYPE, 
    /// DrawObjFillDlg::IDC_BUTTON_GRAD1, 
    /// DrawObjFillDlg::IDC_BUTTON_GRAD2, 
    /// DrawObjFillDlg::IDC_BUTTON_GRAD3, 
    /// DrawObjFillDlg::IDC_BUTTON_GRAD4, 
    /// DrawObjFillDlg::IDC_SPIN_WIDTH_CENTER, 
    /// DrawObjFillDlg::IDC_SPIN_HEIGHT_CENTER, 
    /// DrawObjFillDlg::IDC_SPIN_SLOPE, 
    /// DrawObjFillDlg::IDC_SPIN_STEP, 
    /// DrawObjFillDlg::IDC_SPIN_STEP_CENTER, 
    /// DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE, 
    /// DrawObjFillDlg::IDC_COMBO_PICTURE_FILE, 
    /// DrawObjFillDlg::IDC_BUTTON_OPEN_IMAGE, 
    /// DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC, 
    /// DrawObjFillDlg::IDC_COMBO_PICTURE_FILLTYPE, 
    /// DrawObjFillDlg::IDC_COMBO_PICTURE_EFFECT, 
    /// DrawObjFillDlg::IDC_SPIN_BRIGHTNESS, 
    /// DrawObjFillDlg::IDC_SPIN_CONTRAST, 
    /// DrawObjFillDlg::IDC_RADIO_PAGEBF_APPLYPAGE_ODD, 
    /// DrawObjFillDlg::IDC_RADIO_PAGEBF_APPLYPAGE_EVEN, 
    /// DrawObjFillDlg::IDC_RADIO_PAGEBG_EXCLUDE_1STPAGE, 
    /// DrawObjFillDlg::IDC_RADIO_PAGEBG_ONLY1STPAGE, 
    /// DrawObjFillDlg::IDC_COMBO_FILLAREA, 
    /// DrawObjFillDlg::IDC_CHECK_WATERMARK
    /// </remarks>
    internal sealed class PageBorderFillDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// InitCompatItems fills fill_CompatItems here; until it has run, the null check in
        /// IsProcessCompatChecking lets every widget pass.
        /// </summary>
        public PageBorderFillDlg(Engine engine) : base(engine, "hwp_page_border_fill_dlg.xml", "PageBorderFillDlg")
        {
            InitCompatItems();
            // Each call pairs a control id with a method name: InsertItem for the line-width and
            // hatch-style combos, AddString for the gradient-type list and the fill-area combo.
            AddForbiddenMethod("PageBorderDlg::IDC_COMBO_PAGEBF_LINE_WIDTH", "InsertItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_HATCHSTYLE", "InsertItem");
            AddForbiddenMethod("DrawObjFillDlg::IDC_LIST_GRADTYPE", "AddString");
            AddForbiddenMethod("DrawObjFillDlg::IDC_COMBO_FILLAREA", "AddString");

            // All four gradient preset buttons are registered with the same group number, 1.
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD1", 1);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD2", 1);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD3", 1);
            AddGroupButton("DrawObjFillDlg::IDC_BUTTON_GRAD4", 1);

            // The two picture-related check boxes are registered one by one through
            // AddNormalButton, with no group number.
            AddNormalButton("DrawObjFillDlg::IDC_CHECK_FILLWITH_PICTURE");
            AddNormalButton("DrawObjFillDlg::IDC_CHECK_INCLUDE_IN_DOC");
            // Passes the AllControls value instead of a single control id, so the registration is
            // not limited to named controls.
            AddVisibilityCollapseControl(Hwp.XControl.Dialog.AllControls);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Widget widget;

            // 셀에서 호출된 경우는 다른 UI를 표시. WP에는 적용될 일이 없음.
            widget = this.Find("IDC_CellBorderFillGroup", true) as Widget;
            // The layout must contain IDC_CellBorderFillGroup, because the Find result is used
            // directly; this dialog collapses it on every initialisation.
            widget.Visibility = AttrType.Visibility.Collapse;
        }

        #region 참고 문서 표시

        /// <summary>
        /// Ids of fill-page controls whose compatibility check depends on the dialog id; stays null
        /// until InitCompatItems runs.
        /// </summary>
        private List<string> fill_CompatItems { get; set; }

        /// <summary>
        /// Fills the list only while it is null, so a second call adds nothing and no id is listed
        /// twice; it holds 31 DrawObjFillDlg control ids.
        /// </summary>
        private void InitCompatItems()
        {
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
        /// Returns whether compatibility checking should run for widget when the dialog id dlgId is
        /// requested.
        /// </summary>
        public override bool IsProcessCompatChecking(string dlgId, Widget widget)
        {
            // A null or empty dlgId returns true at once, without looking at the widget or the
            // list.
            if ((dlgId == null) || (dlgId.Length == 0))
            {
                return true;
            }

            // A widget whose Id is not in the list, or any widget while the list is null, skips
            // the comparison and falls through to true.
            if ((fill_CompatItems != null) && fill_CompatItems.Contains(widget.Id))
            {
                // The expected id is read from Set under the key annotated p_CompalDlgId; with no
                // Set it is empty, so any non-empty dlgId fails to match and a listed widget
                // returns false.
                string id = (Set != null) ? Set.GetString(28929 /* p_CompalDlgId */) : string.Empty;
                // For example, with Set holding "A": dlgId "A" and a widget with Id
                // DrawObjFillDlg::IDC_SPIN_SLOPE gives true, dlgId "B" gives false, and
                // PageBorderDlg::IDC_COMBO_PAGEBF_LINE_WIDTH gives true either way.
                if (dlgId != id)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion 참고 문서 표시
    }
}
