/*
 * Runs the basic paper tab of a page setup dialog. It reads the current paper description from the
 * parameter set and fills a paper-type list from the native paper list. It then keeps the size,
 * orientation, gutter and margin controls, their allowed ranges, the remove button and a preview
 * in step. OnBindData binds the control values to the Set_PageDef subset, OnUpdateUI reacts to
 * tags raised by control events, and OnUpdatePreview rebuilds a preview parameter set from the
 * controls. UpdatePaperInfo converts in both directions between the controls and an HWPPAPERINFO,
 * with Int32.MaxValue standing for a don't-care field. The list handlers share m_CurPaperIndex and
 * m_UserPaperIndex: only entries after the user index can be removed, and the user index is also
 * the fallback selection.
 */
using Talretec.Controls;
using Talretec.Foundation.UI;
using Talretec.Office.UI;
using Hwp;
using HwpEngineWrapper;
using System;
using System.Linq;
using System.Windows;
using BriraTor;

namespace Hwp.Dlg
{
    // 용지 기본 탭 페이지
    internal sealed class SetupPaperDlg_Basic : PropertyPage
    {
        /// <summary>
        /// Item id looked up in Set. When it is present and nonzero it turns on twoOnly in
        /// OnInitControls, and OnUpdatePreview copies its value into the preview's gutter-type
        /// item.
        /// </summary>
        private const int ValueTextDirection = 16385;

        private AbstractControl m_PaperType = null;      // 용지 종류
        private AbstractControl m_PaperWidth = null;     // 용지 가로
        private AbstractControl m_PaperHeight = null;    // 용지 세로
        private AbstractControl m_PaperDirection = null; // 용지 방향
        private AbstractControl m_PaperGutter = null;    // 제본 방법
        private AbstractControl m_MarginLeft = null;     // 용지 여백 왼쪽
        private AbstractControl m_MarginTop = null;      // 용지 여백 위
        private AbstractControl m_MarginRight = null;    // 용지 여백 오른쪽
        private AbstractControl m_MarginBottom = null;   // 용지 여백 아래
        private AbstractControl m_MarginHeader = null;   // 용지 여백 머리말
        private AbstractControl m_MarginFooter = null;   // 용지 여백 꼬리말
        private AbstractControl m_MarginGutter = null;   // 용지 여백 제본
        /// <summary>
        /// Apply-to selector. It is not bound in OnBindData; OnUpdateData hands it to SectionHelper
        /// instead.
        /// </summary>
        private AbstractControl m_ApplyTo = null;
        private AbstractControl m_Preview = null;        // 미리보기

        private AbstractControl m_AddPaper = null;    // 용지목록 추가버튼
        private AbstractControl m_RemovePaper = null; // 용지목록 삭제버튼

        /// <summary>
        /// Combo position of the paper currently shown. It stays -1 when the set's paper is
        /// don't-care, and UpdatePaperType sets it to the user index when no listed size fits.
        /// </summary>
        private int m_CurPaperIndex = -1;
        /// <summary>
        /// Boundary in the paper list. UpdatePaperType stops comparing sizes here and falls back to
        /// it, and only entries after it can be removed.
        /// </summary>
        private int m_UserPaperIndex = -1; // 사용자 설정 용지의 인덱스

        public override string GetId()
        {
            // The same string prefixes each control id fetched in this class.
            return "PaperLayoutDlg";
        }

        /// <summary>
        /// Reads the paper straight from Set, so the combo selection and the margin ranges reflect
        /// the stored values before any handler is attached.
        /// </summary>
        protected override void OnInitControls(ControlEventManager eventManager)
        {
            base.OnInitControls(eventManager);

            // 용지 정보
            HWPPAPERINFO paper = PaperLayoutHelper.CreatePaperLayoutInfo(this.Set);
            bool twoOnly = false;
            if (this.Set.ItemExist(ValueTextDirection))
            {
                // Any nonzero value turns on twoOnly.
                twoOnly = (this.Set.GetUInt(ValueTextDirection) != 0);
            }

            // 컨트롤
            m_PaperType = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBO_PAPER_TYPE1");
            m_PaperWidth = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBOSPIN_PAGE_HSIZE");
            m_PaperHeight = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBOSPIN_PAGE_VSIZE");
            m_PaperDirection = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_RADIO_PORTRAIT");
            m_PaperGutter = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_RADIO_GUTTER_LEFT_ONLY");
            // With twoOnly the four side margins are wired to rotated controls: left uses the TOP
            // box, top the RIGHT box, right the BOTTOM box and bottom the LEFT box. Header, footer
            // and gutter keep their own controls.
            m_MarginLeft = this.AbstractControlGroup.Get(twoOnly ? "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_TOP" : "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_LEFT");
            m_MarginTop = this.AbstractControlGroup.Get(twoOnly ? "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_RIGHT" : "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_TOP");
            m_MarginRight = this.AbstractControlGroup.Get(twoOnly ? "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_BOTTOM" : "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_RIGHT");
            m_MarginBottom = this.AbstractControlGroup.Get(twoOnly ? "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_LEFT" : "PaperLayoutDlg::IDC_COMBOSPIN_PAGE_MARGIN_BOTTOM");
            m_MarginHeader = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBOSPIN_MARGIN_HEAD");
            m_MarginFooter = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBOSPIN_MARGIN_FOOT");
            m_MarginGutter = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBOSPIN_MARGIN_GUTTER");
            m_ApplyTo = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_COMBO_APPLYTO");
            m_Preview = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_STATIC_PREVIEW");

            // 용지추가 용지삭제
            m_AddPaper = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_BUTTON_ADD_PAGE");
            m_RemovePaper = this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_BUTTON_REMOVE_PAGE");

            // The list is searched only when the set describes one concrete paper. A don't-care
            // paper leaves the index at -1, so InitPaperList selects nothing.
            if (PaperLayoutHelper.IsDontcarePaperLayout(paper, true) == false)
            {
                m_CurPaperIndex = Native.IHwpPaperList.FindPaper(paper, true);
            }
            InitPaperList(m_CurPaperIndex);
            // 여백의 범위를 용지의 여백에 맞게 설정함.
            UpdateMarginRange(paper);

            // Read once here. OnUpdateUI, OnRemovePaper, UpdatePaperType and UpdateAddRemoveButton
            // all compare positions against this value.
            m_UserPaperIndex = Native.IHwpPaperList.PaperUserTypeIndex();

            // 이벤트 핸들러
            eventManager.AddHandler(m_AddPaper, OnAddPaper);
            eventManager.AddHandler(m_RemovePaper, OnRemovePaper);
            // Redraws the preview whenever the preview control is resized.
            eventManager.AddHandler(m_Preview, "SizeChanged", OnPreviewSizeChanged);

            // 내부 UI
            eventManager.AddUpdateUI(m_PaperType, "SelectionChanged", "PaperTypeChanged");
            eventManager.AddUpdateUI(m_PaperWidth, null, "PaperSizeChanged");
            eventManager.AddUpdateUI(m_PaperHeight, null, "PaperSizeChanged");
            eventManager.AddUpdateUI(m_PaperDirection, null, "PaperDirectionChanged");
            eventManager.AddUpdateUI(m_PaperGutter, null, "GutterTypeChanged");
            // Margins raise their tag when they gain focus. OnUpdatePreview can then mark the
            // margin being edited, and the ranges are recomputed as the user moves between fields.
            eventManager.AddUpdateUI(m_MarginLeft, "GotFocus", "PaperMarginChanged");
            eventManager.AddUpdateUI(m_MarginTop, "GotFocus", "PaperMarginChanged");
            eventManager.AddUpdateUI(m_MarginRight, "GotFocus", "PaperMarginChanged");
            eventManager.AddUpdateUI(m_MarginBottom, "GotFocus", "PaperMarginChanged");
            eventManager.AddUpdateUI(m_MarginHeader, "GotFocus", "PaperMarginChanged");
            eventManager.AddUpdateUI(m_MarginFooter, "GotFocus", "PaperMarginChanged");
            eventManager.AddUpdateUI(m_MarginGutter, "GotFocus", "PaperMarginChanged");

            // 미리보기
            eventManager.AddPreview(m_PaperType);
            eventManager.AddPreview(m_PaperWidth);
            eventManager.AddPreview(m_PaperHeight);
            eventManager.AddPreview(m_PaperDirection);
            eventManager.AddPreview(m_PaperGutter);
            eventManager.AddPreview(m_MarginLeft);
            eventManager.AddPreview(m_MarginTop);
            eventManager.AddPreview(m_MarginRight);
            eventManager.AddPreview(m_MarginBottom);
            eventManager.AddPreview(m_MarginHeader);
            eventManager.AddPreview(m_MarginFooter);
            eventManager.AddPreview(m_MarginGutter);
        }

        protected override void OnInitPage()
        {
            base.OnInitPage();
        }

        protected override void OnBindData(ParameterSetBinder binder)
        {
            base.OnBindData(binder);

            // Width, height, direction, gutter and the seven margins are bound to the Set_PageDef
            // subset in HwpUnit. The paper-type combo and the apply-to selector are handled in
            // code instead.
            ParameterSetBinder psbinder = binder.GetSubsetBinder((int)ESetIDs.Set_PageDef);
            psbinder.BindRangeable(m_PaperWidth, (int)ETwips.valueWidth, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_PaperHeight, (int)ETwips.valueHeight, (int)EUnit.HwpUnit);
            psbinder.BindSelectable(m_PaperDirection, (int)ETwips.valueLandscape);
            psbinder.BindSelectable(m_PaperGutter, (int)ETwips.valueGuttertype);
            psbinder.BindRangeable(m_MarginLeft, (int)ETwips.valueMarginLeft, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_MarginTop, (int)ETwips.valueMarginTop, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_MarginRight, (int)ETwips.valueMarginRight, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_MarginBottom, (int)ETwips.valueMarginBottom, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_MarginHeader, (int)ETwips.valueMarginHead, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_MarginFooter, (int)ETwips.valueMarginFoot, (int)EUnit.HwpUnit);
            psbinder.BindRangeable(m_MarginGutter, (int)ETwips.valueMarginGutter, (int)EUnit.HwpUnit);
        }

        protected override bool OnUpdateData(bool saveAndValidate)
        {
            // The apply-to selection is processed through SectionHelper before the base class
            // exchanges the bound values.
            SectionHelper.UpdateDataForApplyTo(Native, saveAndValidate, Set, m_ApplyTo);

            return base.OnUpdateData(saveAndValidate);
        }

        public override bool OnApply()
        {
            // Built from the controls, so a don't-care control arrives as Int32.MaxValue, which
            // IsValidPaperWidth lets pass.
            HWPPAPERINFO paper = new HWPPAPERINFO();
            UpdatePaperInfo(true, paper, false);
            if (IsValidPaperWidth(paper) == false)
            {
                // On a too-narrow layout the message is shown, focus moves to the width box, and
                // false is returned before RegisterUserDefPaper or base.OnApply runs.
                Talretec.Controls.MessageBox.Show(Engine, Resource.GetString("IDS_PAPERLO_VIOLATE_MINSIZE"), Resource.GetString("IDS_SetupPaper"));
                m_PaperWidth.Focus();
                return false;
            }
            // The same call runs in OnCancel, so it happens on both exits of the page.
            Native.IHwpPaperList.RegisterUserDefPaper();
            return base.OnApply();
        }

        public override bool OnCancel()
        {
            Native.IHwpPaperList.RegisterUserDefPaper();
            return base.OnCancel();
        }

        public override void OnConfirmed()
        {
            // 모양 설정을 기본값으로 할 것인지 여부

            if (this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_CHECK_SET_DEFAULT_PAPER").IsChecked == true)
            {
                Native.Invoke("SetNormalDocument", this.Set);
            }
        }


        // 사용하는 방식도 그렇고, 함수 이름도 그렇고 이 함수 자체만 보면,
        // 어디서 수정해야 할지 이 함수는 왜 있는 지 등 알기가 힘듬.
        private void InitPaperList(int curSel = -1)
        {
            // Rebuilds the combo from scratch. Names are fetched by index from 0 until
            // GetPaperName returns null, so combo positions equal paper-list indices. With curSel
            // -1 no selection is set.
            m_PaperType.RemoveAll();
            string papername;
            int i = 0;
            while ((papername = Native.IHwpPaperList.GetPaperName(i)) != null)
            {
                m_PaperType.AddItem(papername);
                ++i;
            }
            if (curSel >= 0)
                m_PaperType.SelectedIndex = curSel;
        }

        /// <summary>
        /// Tags are tested in sequence, so one tag can run several blocks. For example,
        /// PaperTypeChanged refills the controls, then recomputes the margin ranges and the remove
        /// button state.
        /// </summary>
        protected override void OnUpdateUI(string tag)
        {
            if (tag == "PaperTypeChanged")
            {
                int index = m_PaperType.SelectedIndex;
                // A cleared selection returns from the whole method, so the range and button
                // updates below are skipped as well.
                if (index < 0)
                {
                    return;
                }

                HWPPAPERINFO paper = null;
                m_CurPaperIndex = index;
                // For the user entry the values are read from the controls and written back, so
                // picking it keeps what is typed. Any other entry loads its stored info from the
                // paper list.
                if (m_CurPaperIndex == m_UserPaperIndex)
                {
                    paper = new HWPPAPERINFO();
                    UpdatePaperInfo(true, paper, false);
                }
                else
                {
                    paper = Native.IHwpPaperList.GetPaperInfo(m_CurPaperIndex);
                }

                if (paper != null)
                    UpdatePaperInfo(false, paper, m_CurPaperIndex <= m_UserPaperIndex); // 채우기만...
            }

            // After a width or height edit the size may now match a listed paper, so
            // UpdatePaperType re-matches the combo.
            if (tag == DialogActivated || tag == "PaperSizeChanged")
            {
                UpdatePaperType();
            }

            // A change to size, type, direction or a margin alters the room left for the other
            // margins, so the ranges are recomputed from the controls and the remove button state
            // is refreshed.
            if ((tag == DialogActivated) ||
                (tag == "PaperTypeChanged") ||
                (tag == "PaperSizeChanged") ||
                (tag == "PaperDirectionChanged") ||
                (tag == "PaperMarginChanged"))
            {
                UpdateMarginRange();
                UpdateAddRemoveButton();
            }

            if ((tag == DialogActivated) ||
                (tag == "GutterTypeChanged"))
            {
                // Only the gutter type decides the side-margin captions.
                UpdateMarginCaption();
            }
        }

        /// <summary>
        /// Each call builds a new preview parameter set from the current controls. Set items are
        /// layered over it, then the focused margin is added, before the preview control redraws.
        /// </summary>
        protected override void OnUpdatePreview(string tag)
        {
            BriraTor.TalretecParameterSet pset = CreateManagedParameterSet(ParameterSetHelper.EPSetType.SPSet_Preview);

            HWPPAPERINFO paper = new HWPPAPERINFO();
            UpdatePaperInfo(true, paper, false);

            PaperLayoutHelper.PaperInfoToParameterSet(paper, pset);

            // When present, these Set items replace what was copied from the controls.
            // ValueTextDirection goes into the gutter-type slot, and bind type, height and
            // landscape are copied across as well.
            if (this.Set.ItemExist(ValueTextDirection))
            {
                pset.SetInt((int)EPreview.valueGuttertype, (int)EUnit.Int, this.Set.GetUInt(ValueTextDirection));
            }
            if (this.Set.ItemExist((int)ETwips.valueBindType))
            {
                pset.SetInt((int)EPreview.valueBindType, (int)EUnit.Int, this.Set.GetUInt((int)ETwips.valueBindType));
            }

            if (this.Set.ItemExist((int)ETwips.valueHeight))
            {
                pset.SetInt((int)EPreview.valueHeight, (int)EUnit.Int, this.Set.GetInt((int)ETwips.valueHeight));
            }
            if (this.Set.ItemExist((int)ETwips.valueLandscape))
            {
                pset.SetInt((int)EPreview.valueLandscape, (int)EUnit.Int, this.Set.GetInt((int)ETwips.valueLandscape));
            }

            // Only the first focused margin, in this order, is written as the apply-to item. With
            // no margin focused, the item is not set.
            if (m_MarginTop.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Top);
            }
            else if (m_MarginBottom.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Bottom);
            }
            else if (m_MarginLeft.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Left);
            }
            else if (m_MarginRight.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Right);
            }
            else if (m_MarginHeader.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Header);
            }
            else if (m_MarginFooter.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Footer);
            }
            else if (m_MarginGutter.IsFocused)
            {
                pset.SetInt((int)EPreview.valueApplyTo, (int)EUnit.Int, (int)EPaperMargin.Gutter);
            }
            // Redraws using the "PaperLayout" preview kind.
            m_Preview.UpdatePreview("PaperLayout", pset);
        }

        // 미리보기 초기화. 페이지를 처음 들어왔을 때, Set에 있는 값으로 미리보기 업데이트.
        protected override void OnControlLoaded(string id)
        {
            // Only the preview control's load triggers the first render, and it passes a null tag.
            if (id == "PaperLayoutDlg::IDC_STATIC_PREVIEW")
            {
                OnUpdatePreview(null);
            }
        }

        private void OnAddPaper(string id, string eventName)
        {
            SetupPaperAddDlg dlg = new SetupPaperAddDlg(this.Engine);

            // ShowDialog is compared with true, so a false or null result counts as cancel, and
            // the returned name must be non-null.
            if (true == dlg.ShowDialog() && null != dlg.GetPaperName())
            {
                HWPPAPERINFO paper = new HWPPAPERINFO();
                paper.name = dlg.GetPaperName();
                // Size, direction, gutter and margins come from the current controls; only the
                // name comes from the add dialog.
                UpdatePaperInfo(true, paper, false);

                // A positive return counts as success. The name is appended to the combo and the
                // selection is set to the return value minus one, so a return of 12 selects
                // position 11. PaperTypeChanged handling then refills the controls from that
                // entry.
                int index = Native.IHwpPaperList.AddPaper(paper);
                if (index > 0)
                {
                    m_PaperType.AddItem(paper.name);
                    m_PaperType.SelectedIndex = m_CurPaperIndex = index - 1;
                    m_PaperType.Focus();
                    OnUpdateUI("PaperTypeChanged");
                }
            }
            // Disposed whether or not a paper was added.
            dlg.Dispose();
        }

        private void OnRemovePaper(string id, string eventName)
        {
            int index = m_PaperType.SelectedIndex;

            // Only entries after the user index can be deleted. Any other selection is ignored
            // without a message, which matches UpdateAddRemoveButton.
            if (index > m_UserPaperIndex)
            {
                string caption = Resource.GetString("IDS_PAGE_SETUP");
                string message = Resource.GetString("IDS_USERTYPE_PAPER_DELETE");
                int btnflg = 0x01 | 0x30; // MB_OKCANCEL | MB_ICONWARNING
                if (Engine.Framework.ShowMessageBox(message, caption, btnflg) == 1) // IDOK
                {
                    // The combo entry and the list entry are removed at the same index, which
                    // keeps combo positions equal to list indices. The selection then returns to
                    // the user entry, and its values are read back from the controls.
                    m_PaperType.RemoveAt(index);
                    Native.IHwpPaperList.RemovePaper(index);
                    m_CurPaperIndex = m_UserPaperIndex;
                    m_PaperType.SelectedIndex = m_CurPaperIndex;
                    m_PaperType.Focus();
                    OnUpdateUI("PaperTypeChanged");
                }
            }
        }

        private void OnPreviewSizeChanged(string id, string eventName)
        {
            // Note : 대화상자 조정시 호출되는 용도일 뿐이므로, 두번째인자는 신경쓰지 말자. 호출 인터페이스 통일을 위해서 일단 동일.
            OnUpdatePreview(id);
        }

        private void UpdatePaperType()
        {
            HWPPAPERINFO paperinfo;
            int width = (int)m_PaperWidth.CurrentValue;
            int height = (int)m_PaperHeight.CurrentValue;
            // Tolerance for the match: both width and height must differ by less than 2 mm,
            // converted to HwpUnit.
            int eps = ValueHelper.MILI_TO_HWPUNIT(2);

            // 지정한 용지
            int nFind = m_UserPaperIndex;

            int i = 0;
            // Scans from index 0 and stops at the user index, so entries at or after it are never
            // matched by size. If nothing matches first, or the list ends first, the user index is
            // chosen. For example, a typed width 20 units off a listed paper still selects that
            // paper when 2 mm exceeds 20 units.
            while ((paperinfo = Native.IHwpPaperList.GetPaperInfo(i)) != null)
            {
                if (i == m_UserPaperIndex) // 사용자 설정 용지는 실제 비교 대상에서 제외.
                {
                    nFind = m_UserPaperIndex;
                    break;
                }

                if ((Math.Abs(width - paperinfo.pagewid) < eps) &&
                    (Math.Abs(height - paperinfo.pagelen) < eps))
                {
                    nFind = i;
                    break;
                }
                i++;
            }

            if (m_CurPaperIndex != nFind)
            {
                m_PaperType.SelectedIndex = m_CurPaperIndex = nFind;
            }
        }

        private void UpdateMarginRange(HWPPAPERINFO paper = null)
        {
            // Without an argument the current control values are used. OnInitControls passes the
            // set's paper instead, before the controls hold it.
            if (paper == null)
            {
                paper = new HWPPAPERINFO();
                UpdatePaperInfo(true, paper, false);
            }
            int w = 0;
            int h = 0;
            // w bounds the top, header, footer and bottom margins, and h bounds left and right.
            // Portrait puts pagelen in w, while any nonzero landscape value, including -1, puts
            // pagewid there.
            if (paper.landscape != 0)
            {
                w = paper.pagewid;
                h = paper.pagelen;
            }
            else
            {
                w = paper.pagelen;
                h = paper.pagewid;
            }

            int gutter_w = 0;
            int gutter_h = 0;
            // Gutter type 2 counts the gutter against w together with top and bottom. Every other
            // type counts it against h, with the left and right margins.
            if (paper.guttertype == 2) // 위쪽
            {
                gutter_h = paper.gutterlen;
                gutter_w = 0;
                m_MarginGutter.SetRange(0, Math.Max(0, w - (paper.topmargin + paper.headerlen + paper.footerlen + paper.bottommargin)));
            }
            else // 한쪽만, 맞쪽 or 양쪽섞음
            {
                gutter_h = 0;
                gutter_w = paper.gutterlen;
                m_MarginGutter.SetRange(0, Math.Max(0, h - (paper.leftmargin + paper.rightmargin)));
            }

            // Each limit is w or h minus every other margin on that axis, floored at 0. Example: w
            // 80000, gutter_h 0, header 4000, footer 4000 and bottom 5000 give the top margin a
            // maximum of 67000. If those parts summed past 80000, the maximum would be 0.
            m_MarginTop.SetRange(0, Math.Max(0, w - (gutter_h + paper.headerlen + paper.footerlen + paper.bottommargin)));
            m_MarginHeader.SetRange(0, Math.Max(0, w - (gutter_h + paper.topmargin + paper.footerlen + paper.bottommargin)));
            m_MarginFooter.SetRange(0, Math.Max(0, w - (gutter_h + paper.topmargin + paper.headerlen + paper.bottommargin)));
            m_MarginBottom.SetRange(0, Math.Max(0, w - (gutter_h + paper.topmargin + paper.headerlen + paper.footerlen)));
            // Example: h 60000, gutter_w 3000 and right 8000 allow a left margin of at most 49000.
            m_MarginLeft.SetRange(0, Math.Max(0, h - (gutter_w + paper.rightmargin)));
            m_MarginRight.SetRange(0, Math.Max(0, h - (gutter_w + paper.leftmargin)));
        }

        private void UpdateAddRemoveButton()
        {
            // Entries up to and including the user index cannot be removed, matching the check in
            // OnRemovePaper. The add button is never disabled here.
            m_RemovePaper.IsEnabled = m_CurPaperIndex > m_UserPaperIndex;
        }

        private void UpdateMarginCaption()
        {
            // The gutter combo index is compared with EGuttertype.GUTTER_PAGE. For that choice the
            // labels switch to the two-sided texts; otherwise they show the one-page texts.
            if (m_PaperGutter.SelectedIndex == (int)EGuttertype.GUTTER_PAGE)
            {
                this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_STATIC_TWOSIDE_LEFT").Text = Resource.GetString("IDS_TWOSIDE_LEFT");
                this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_STATIC_TWOSIDE_RIGHT").Text = Resource.GetString("IDS_TWOSIDE_RIGHT");
            }
            else
            {
                this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_STATIC_TWOSIDE_LEFT").Text = Resource.GetString("IDS_ONEPAGE_LEFT");
                this.AbstractControlGroup.Get("PaperLayoutDlg::IDC_STATIC_TWOSIDE_RIGHT").Text = Resource.GetString("IDS_ONEPAGE_RIGHT");
            }
        }

        /// <summary>
        /// With save true it copies the controls into paper; with save false it copies paper into
        /// the controls. The third argument is read only on the load path.
        /// </summary>
        private void UpdatePaperInfo(bool save, HWPPAPERINFO paper, bool skipDirectionOrGutter = false)
        {
            if (save)// 컨트롤 -> HWPAPERINFO
            {
                // Direction and gutter selections outside the known choices are saved as -1.
                int index = m_PaperDirection.SelectedIndex;
                if (index == (int)EPhDirection.Portrait)
                {
                    paper.landscape = 0;
                }
                else if (index == (int)EPhDirection.Landscape)
                {
                    paper.landscape = 1;
                }
                else
                {
                    paper.landscape = -1;
                }
                index = m_PaperGutter.SelectedIndex;
                if (index == (int)EPhGutter.OneSideOnly)
                {
                    paper.guttertype = (int)EGuttertype.GUTTER_NONE;
                }
                else if (index == (int)EPhGutter.AlternatePage)
                {
                    paper.guttertype = (int)EGuttertype.GUTTER_PAGE;
                }
                else if (index == (int)EPhGutter.UpperTop)
                {
                    paper.guttertype = (int)EGuttertype.GUTTER_HALF;
                }
                else
                {
                    paper.guttertype = -1;
                }

                // Each size or margin control in the don't-care state is stored as Int32.MaxValue,
                // which the load branch and IsValidPaperWidth treat as having no single value.
                if (!m_PaperWidth.IsDontCare)
                {
                    paper.pagewid = (int)(m_PaperWidth.CurrentValue);
                }
                else
                {
                    paper.pagewid = Int32.MaxValue;
                }
                if (!m_PaperHeight.IsDontCare)
                {
                    paper.pagelen = (int)(m_PaperHeight.CurrentValue);
                }
                else
                {
                    paper.pagelen = Int32.MaxValue;
                }
                if (!m_MarginTop.IsDontCare)
                {
                    paper.topmargin = (int)(m_MarginTop.CurrentValue);
                }
                else
                {
                    paper.topmargin = Int32.MaxValue;
                }
                if (!m_MarginBottom.IsDontCare)
                {
                    paper.bottommargin = (int)(m_MarginBottom.CurrentValue);
                }
                else
                {
                    paper.bottommargin = Int32.MaxValue;
                }
                if (!m_MarginLeft.IsDontCare)
                {
                    paper.leftmargin = (int)(m_MarginLeft.CurrentValue);
                }
                else
                {
                    paper.leftmargin = Int32.MaxValue;
                }
                if (!m_MarginRight.IsDontCare)
                {
                    paper.rightmargin = (int)(m_MarginRight.CurrentValue);
                }
                else
                {
                    paper.rightmargin = Int32.MaxValue;
                }
                if (!m_MarginHeader.IsDontCare)
                {
                    paper.headerlen = (int)(m_MarginHeader.CurrentValue);
                }
                else
                {
                    paper.headerlen = Int32.MaxValue;
                }
                if (!m_MarginFooter.IsDontCare)
                {
                    paper.footerlen = (int)(m_MarginFooter.CurrentValue);
                }
                else
                {
                    paper.footerlen = Int32.MaxValue;
                }
                if (!m_MarginGutter.IsDontCare)
                {
                    paper.gutterlen = (int)(m_MarginGutter.CurrentValue);
                }
                else
                {
                    paper.gutterlen = Int32.MaxValue;
                }
            }
            else // HWPPAPERINFO -> 컨트롤
            {
                if (skipDirectionOrGutter == false) // 용지 방향, 제본 설정 등 채우지 않음.
                {
                    // The stored landscape and gutter values are used directly as selection
                    // indices; any other value falls back to index 0.
                    if (paper.landscape == (int)EPhDirection.Portrait
                        || paper.landscape == (int)EPhDirection.Landscape)
                    {
                        m_PaperDirection.SelectedIndex = paper.landscape;
                    }
                    else // 몰라용...
                    {
                        m_PaperDirection.SelectedIndex = 0;
                    }

                    if ((paper.guttertype == (int)EGuttertype.GUTTER_NONE) ||
                        (paper.guttertype == (int)EGuttertype.GUTTER_PAGE) ||
                        (paper.guttertype == (int)EGuttertype.GUTTER_HALF)) // 큰 의미는 없지만...
                    {
                        m_PaperGutter.SelectedIndex = paper.guttertype;
                    }
                    else // 몰랑...
                    {
                        m_PaperGutter.SelectedIndex = 0;
                    }
                }


                // Int32.MaxValue means no single value, so the control is put into the don't-care
                // state instead of receiving a number.
                if (paper.pagewid != Int32.MaxValue)
                {
                    m_PaperWidth.Value = paper.pagewid;
                }
                else
                {
                    m_PaperWidth.IsDontCare = true;
                }
                if (paper.pagelen != Int32.MaxValue)
                {
                    m_PaperHeight.Value = paper.pagelen;
                }
                else
                {
                    m_PaperHeight.IsDontCare = true;
                }
                if (paper.topmargin != Int32.MaxValue)
                {
                    m_MarginTop.Value = paper.topmargin;
                }
                else
                {
                    m_MarginTop.IsDontCare = true;
                }
                if (paper.bottommargin != Int32.MaxValue)
                {
                    m_MarginBottom.Value = paper.bottommargin;
                }
                else
                {
                    m_MarginBottom.IsDontCare = true;
                }
                if (paper.leftmargin != Int32.MaxValue)
                {
                    m_MarginLeft.Value = paper.leftmargin;
                }
                else
                {
                    m_MarginLeft.IsDontCare = true;
                }
                if (paper.rightmargin != Int32.MaxValue)
                {
                    m_MarginRight.Value = paper.rightmargin;
                }
                else
                {
                    m_MarginRight.IsDontCare = true;
                }
                if (paper.headerlen != Int32.MaxValue)
                {
                    m_MarginHeader.Value = paper.headerlen;
                }
                else
                {
                    m_MarginHeader.IsDontCare = true;
                }
                if (paper.footerlen != Int32.MaxValue)
                {
                    m_MarginFooter.Value = paper.footerlen;
                }
                else
                {
                    m_MarginFooter.IsDontCare = true;
                }
                if (paper.gutterlen != Int32.MaxValue)
                {
                    m_MarginGutter.Value = paper.gutterlen;
                }
                else
                {
                    m_MarginGutter.IsDontCare = true;
                }
            }
        }

        // 단 맞춤이 반영되지 않은 값에 대한 검사.
        private bool IsValidPaperWidth(HWPPAPERINFO paper)
        {
            // A column count of zero or less is treated as one column. The minimum text width is
            // 10 mm per column in HwpUnit, so 3 columns need three times the 10 mm figure.
            int cols = Native.Invoke_int("GetColumnCount");
            const int COLUMN_MIN = 10;
            int colmin = 0; // hu
            int gutterlen = 0; // hu
            if (0 >= cols)
            {
                colmin = ValueHelper.MILI_TO_HWPUNIT(COLUMN_MIN);
            }
            else
            {
                colmin = ValueHelper.MILI_TO_HWPUNIT(COLUMN_MIN) * cols;
            }

            int sublen = 0;
            // Uses pagewid in portrait and pagelen for any nonzero landscape value, including -1.
            if (paper.landscape != 0)
            {
                sublen = paper.pagelen;
            }
            else
            {
                sublen = paper.pagewid;
            }
            // A GUTTER_HALF gutter is left out of the horizontal total.
            if (paper.guttertype == (int)EGuttertype.GUTTER_HALF)
            {
                gutterlen = 0;
            }
            else
            {
                gutterlen = paper.gutterlen;
            }
            // A "don't care" field keeps each section's own value, so the width cannot be checked
            // here.
            if (sublen == Int32.MaxValue || paper.leftmargin == Int32.MaxValue ||
                paper.rightmargin == Int32.MaxValue || gutterlen == Int32.MaxValue)
            {
                return true;
            }
            // Example: width 60000, margins 8000 and 8000 and gutter 2000 leave 42000, which
            // passes when it is at least colmin.
            sublen -= (paper.leftmargin + paper.rightmargin + gutterlen);

            return (0 <= sublen - colmin);
        }
    }
}
