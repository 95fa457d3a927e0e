/*
 * Edits a section's line grid and character grid: the grid type, lines per page with line pitch,
 * and characters per line with character pitch. OnUpdateData moves grid spacings between the
 * parameter set and the controls. On load it calls ModifyPaperGrid, which derives the usable page
 * area and the default style sizes, sets the ranges of the spin controls and pushes the initial
 * spacings. OnUpdateUI then keeps each count and its pitch consistent through integer division of
 * that area. A grid-type change made by the user is remembered, so that OnConfirmed can turn on
 * snap-to-grid when a grid is in use.
 */
using System;
using System.Linq;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using Talretec.Office.UI;

namespace Hwp.Dlg
{
    internal sealed class SetupPaperDlg_LineGrid : PropertyPage
    {
        /// <summary>
        /// Tells ModifyPaperGrid either to keep the current counts, clamped to the new ranges
        /// (ItemCount), or to reload the spacings from the parameter set or the defaults
        /// (ItemSpacing).
        /// </summary>
        enum ModifyType
        {
            ItemCount,
            ItemSpacing
        }

        /// <summary>
        /// Item ids in the parameter set for the line-grid spacing, the char-grid spacing and the
        /// wongoji check box.
        /// </summary>
        const int LineGridID = 16387;
        const int CharGridID = 16388;
        const int WongojiFormatID = 16417;

        /// <summary>
        /// SelectedIndex values of the grid-type control. Index 0 means no grid, which enables
        /// neither the line controls nor the char controls.
        /// </summary>
        const int LineGrid = 1;
        const int LineCharGrid = 2;
        /// <summary>
        /// When guttertype equals this value, the gutter is subtracted from the page height. Any
        /// other value subtracts it from the width.
        /// </summary>
        const int GutterTypeTop = 2;

        /// <summary>
        /// Usable page area after margins, header, footer and gutter. It stays zero until
        /// ModifyPaperGrid gets that far, so the conversions in OnUpdateUI yield 0 before then.
        /// </summary>
        int m_PageWidth = 0;
        int m_PageHeight = 0;

        /// <summary>
        /// Filled by reference from the default style. They set the minimum pitches and the default
        /// spacings.
        /// </summary>
        int m_DefFontSize = 0;
        int m_DefLineSpacing = 0;

        /// <summary>
        /// Set only by OnChangeGridType. OnConfirmed acts only when this flag is true.
        /// </summary>
        bool m_GridTypeChangedByUser = false;

        /// <summary>
        /// Looked up once in OnInitControls. Every later method assumes that call has already run.
        /// </summary>
        AbstractControl m_GridType = null;
        AbstractControl m_LineCount = null;
        AbstractControl m_LineSpacing = null;
        AbstractControl m_CharCount = null;
        AbstractControl m_CharSpacing = null;
        AbstractControl m_ApplyTo = null;
        AbstractControl m_WongojiFormat = null;

        public override string GetId()
        {
            return "PaperGridDlg";
        }

        protected override void OnInitControls(ControlEventManager eventManager)
        {
            base.OnInitControls(eventManager);

            // Each id carries the "PaperGridDlg::" prefix, which matches the string returned by
            // GetId.
            m_GridType = AbstractControlGroup.Get("PaperGridDlg::IDC_RADIO_DOCUMENT_NO_GRID");
            m_LineCount = AbstractControlGroup.Get("PaperGridDlg::IDC_SPIN_LINE_PER_PAGE");
            m_LineSpacing = AbstractControlGroup.Get("PaperGridDlg::IDC_COMBOSPIN_LINE_PITCH");
            m_CharCount = AbstractControlGroup.Get("PaperGridDlg::IDC_SPIN_SNAPS_PER_LINE");
            m_CharSpacing = AbstractControlGroup.Get("PaperGridDlg::IDC_COMBOSPIN_CHAR_PITCH");
            m_ApplyTo = AbstractControlGroup.Get("PaperGridDlg::IDC_COMBO_APPLYTO");
            m_WongojiFormat = AbstractControlGroup.Get("PaperGridDlg::IDC_CHECK_WONGOJI_FORMAT");

            eventManager.AddHandler(m_GridType, new ControlEventHandler(OnChangeGridType));

            // These tags must match the strings tested in OnUpdateUI exactly, including case; the
            // char-count tag starts with a lower-case c.
            eventManager.AddUpdateUI(m_GridType, null, "GridTypeChanged");
            eventManager.AddUpdateUI(m_LineCount, null, "LineCountChanged");
            eventManager.AddUpdateUI(m_LineSpacing, null, "LineSpacingChanged");
            eventManager.AddUpdateUI(m_CharCount, null, "charCountChanged");
            eventManager.AddUpdateUI(m_CharSpacing, null, "CharSpacingChanged");
        }

        protected override void OnInitPage()
        {
            base.OnInitPage();

            if (Engine.Framework.IsOption("TFOffice"))
            {
                m_WongojiFormat.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
        }

        protected override void OnBindData(ParameterSetBinder binder)
        {
            base.OnBindData(binder);

            binder.BindCheckable(m_WongojiFormat, WongojiFormatID);
        }

        protected override bool OnUpdateData(bool saveAndValidate)
        {

            // The apply-to combo is read or written in both directions, before any grid item.
            SectionHelper.UpdateDataForApplyTo(Native, saveAndValidate, Set, m_ApplyTo);

            if (saveAndValidate)
            {
                int gridType = m_GridType.SelectedIndex;

                // A grid type that is off writes zero and not a stale spacing. When a spacing is
                // "don't care" (mixed across sections), its item is not written, so each section
                // keeps its own spacing.
                if (gridType == LineGrid || gridType == LineCharGrid)
                {
                    if (m_LineSpacing.IsDontCare == false)
                    {
                        Set.SetInt(LineGridID, 5, (int)m_LineSpacing.CurrentValue);
                    }
                }
                else
                {
                    Set.SetInt(LineGridID, 5, 0);
                }

                if (gridType == LineCharGrid)
                {
                    if (m_CharSpacing.IsDontCare == false)
                    {
                        Set.SetInt(CharGridID, 5, (int)m_CharSpacing.CurrentValue);
                    }
                }
                else
                {
                    Set.SetInt(CharGridID, 5, 0);
                }
            }

            else
            {
                // On load, a nonzero char grid takes priority. Both nonzero gives 2, only the line
                // grid nonzero gives 1, and both zero gives 0.
                int gridType = 0;

                if ( Set.GetInt( CharGridID ) != 0 )
                {
                    gridType = LineCharGrid;
                }
                else if ( Set.GetInt( LineGridID ) != 0 )
                {
                    gridType = LineGrid;
                }

                m_GridType.SelectedIndex = gridType;

                // An absent item makes both the count and the pitch "don't care". A present item
                // clears those flags and loads the stored spacing.
                if ( Set.ItemExist( LineGridID ) )
                {
                    if ( m_LineCount.IsDontCare )
                        m_LineCount.IsDontCare = false;
                    if ( m_LineSpacing.IsDontCare )
                        m_LineSpacing.IsDontCare = false;
                    m_LineSpacing.Value = Set.GetInt( LineGridID );
                }
                else
                {
                    m_LineCount.IsDontCare = true;
                    m_LineSpacing.IsDontCare = true;
                }

                if ( Set.ItemExist( CharGridID ) )
                {
                    if ( m_CharCount.IsDontCare )
                        m_CharCount.IsDontCare = false;
                    if ( m_CharSpacing.IsDontCare )
                        m_CharSpacing.IsDontCare = false;
                    m_CharSpacing.Value = Set.GetInt( CharGridID );
                }
                else
                {
                    m_CharCount.IsDontCare = true;
                    m_CharSpacing.IsDontCare = true;
                }

                // Sets the ranges and overwrites both spacings from the parameter set or the
                // defaults. If ModifyPaperGrid returns early, the values loaded above stay.
                ModifyPaperGrid(ModifyType.ItemSpacing);
            }

            return base.OnUpdateData(saveAndValidate);
        }

        protected override void OnUpdateUI(string tag)
        {
            if (tag == DialogActivated || tag == "GridTypeChanged")
            {
                int gridType = m_GridType.SelectedIndex;

                // The line controls are enabled for grid types 1 and 2; the char controls only for
                // type 2.
                bool isChangeLine = gridType == LineGrid || gridType == LineCharGrid;
                bool isChangeChar = gridType == LineCharGrid;

                AbstractControlGroup.Get("PaperGridDlg::IDC_STATIC_LINE_PER_PAGE"      ).IsEnabled = isChangeLine;
                m_LineCount                                                             .IsEnabled = isChangeLine;
                AbstractControlGroup.Get("PaperGridDlg::IDC_STATIC_LINE_PITCH"         ).IsEnabled = isChangeLine;
                m_LineSpacing                                                           .IsEnabled = isChangeLine;

                AbstractControlGroup.Get("PaperGridDlg::IDC_STATIC_SNAPS_PER_LINE"     ).IsEnabled = isChangeChar;
                m_CharCount                                                             .IsEnabled = isChangeChar;
                AbstractControlGroup.Get("PaperGridDlg::IDC_STATIC_CHAR_PITCH"         ).IsEnabled = isChangeChar;
                m_CharSpacing                                                           .IsEnabled = isChangeChar;

            }

            // Example: page height 1000 and 10 lines divide evenly, so the height drops to 999 and
            // the pitch becomes 99 instead of 100. Lines times pitch then stays below the height.
            // A count of zero is skipped to avoid dividing by zero.
            if (tag == "LineCountChanged")
            {
                int lineCount = (int)m_LineCount.CurrentValue;
                if (lineCount > 0)
                {
                    int pageHeight = m_PageHeight;

                    if (pageHeight % lineCount == 0)
                    {
                        --pageHeight;
                    }

                    int lineSpacing = pageHeight / lineCount;

                    m_LineSpacing.Value = lineSpacing;
                }
            }

            // Example: height 1000 and pitch 99 give 1000 / 99 = 10 lines.
            if (tag == "LineSpacingChanged")
            {
                int lineSpacing = (int)m_LineSpacing.CurrentValue;
                if (lineSpacing > 0)
                {
                    int lineCount = m_PageHeight / lineSpacing;
                    m_LineCount.Value = lineCount;
                }
            }

            // Unlike the line count, there is no decrement here. Example: width 800 and 20
            // characters give a pitch of 40.
            if (tag == "charCountChanged")
            {
                int charCount = (int)m_CharCount.CurrentValue;
                if (charCount > 0)
                {
                    int charSpacing = m_PageWidth / charCount;
                    m_CharSpacing.Value = charSpacing;
                }
            }

            // Example: width 800 and pitch 40 give 800 / 40 = 20 characters.
            if (tag == "CharSpacingChanged")
            {
                int charSpacing = (int)m_CharSpacing.CurrentValue;
                if (charSpacing > 0)
                {
                    int charCount = m_PageWidth / charSpacing;
                    m_CharCount.Value = charCount;
                }
            }
        }

        /// <summary>
        /// Snap-to-grid is applied to paragraphs only if the user touched the grid type and the
        /// final type has a line grid.
        /// </summary>
        public override void OnConfirmed()
        {
            if (m_GridTypeChangedByUser)
            {
                int gridType = m_GridType.SelectedIndex;
                if (gridType == LineGrid || gridType == LineCharGrid)
                {
                    ParaShapeHelper.SetSnapToGrid(Native);
                }
            }
        }

        void OnChangeGridType(string id, string eventName)
        {
            m_GridTypeChangedByUser = true;
        }

        /// <summary>
        /// Returns false, and leaves the control ranges as they were, when the paper layout is
        /// "don't care" or the default style cannot be read. In the second case the page size
        /// fields have already been updated.
        /// </summary>
        bool ModifyPaperGrid(ModifyType type)
        {
            HWPPAPERINFO paperInfo = PaperLayoutHelper.CreatePaperLayoutInfo(Set);
            if (PaperLayoutHelper.IsDontcarePaperLayout(paperInfo, true))
            {
                return false;
            }

            // In landscape, pagelen becomes the width and pagewid becomes the height.
            if (paperInfo.landscape != 0)
            {
                m_PageWidth = paperInfo.pagelen;
                m_PageHeight = paperInfo.pagewid;
            }
            else
            {
                m_PageWidth = paperInfo.pagewid;
                m_PageHeight = paperInfo.pagelen;
            }

            m_PageWidth  -= (paperInfo.leftmargin+paperInfo.rightmargin                            );
            m_PageHeight -= (paperInfo.topmargin +paperInfo.bottommargin+paperInfo.headerlen+paperInfo.footerlen);

            // Example: a top gutter of 500 with a height of 20000 leaves 19500; any other gutter
            // type takes the 500 off the width.
            if (paperInfo.guttertype == GutterTypeTop)
            {
                m_PageHeight -= paperInfo.gutterlen;
            }
            else
            {
                m_PageWidth -= paperInfo.gutterlen;
            }

            if (StyleHelper.GetDefaulStyleInfo(Native, ref m_DefFontSize, ref m_DefLineSpacing) == false)
            {
                return false;
            }

            // The maximum pitch is kept at or below 0x7FFF by raising the minimum count. Example:
            // height 70000 gives 70000 / 32767 + 1 = 3, so the maximum pitch is 70000 / 3 = 23333.
            // Heights up to 0x7FFF give 1.
            int maxLineSpacing = 0x7FFF;
            // The minimum line pitch is the larger of the font size and the smaller of the default
            // line spacing and 10 points. The maximum count is the height divided by that minimum.
            int itemCount = m_PageHeight / Math.Max(m_DefFontSize, Math.Min(m_DefLineSpacing, ValueHelper.POINT_TO_HWPUNIT(10)));
            int itemGap = m_PageHeight > maxLineSpacing ? Math.Max(1, m_PageHeight / maxLineSpacing + 1) : 1;

            // In ItemCount mode the current count is saved before SetRange. It is then clamped to
            // the new bounds and its pitch is re-derived.
            int oldLinePerPageVal = -1;
            if (type == ModifyType.ItemCount)
            {
                oldLinePerPageVal = (int)m_LineCount.CurrentValue;
            }

            m_LineCount  .SetRange(itemGap, itemCount);
            m_LineSpacing.SetRange(Math.Max(m_DefFontSize, Math.Min(m_DefLineSpacing, ValueHelper.POINT_TO_HWPUNIT(10))), m_PageHeight / itemGap);

            if (type == ModifyType.ItemCount && oldLinePerPageVal != -1)
            {
                oldLinePerPageVal = ValueHelper.GetValidValue(oldLinePerPageVal, itemGap, itemCount);
                m_LineCount.Value = oldLinePerPageVal;
                OnUpdateUI("LineCountChanged");
            }

            // The char count uses the font size alone as its minimum pitch. The minimum count is
            // also capped at 10 points expressed in HWP units.
            itemCount = m_PageWidth / m_DefFontSize;
            itemGap = m_PageWidth > maxLineSpacing ? Math.Max(1, m_PageWidth / maxLineSpacing + 1) : 1;
            itemGap = Math.Min( itemGap, ValueHelper.POINT_TO_HWPUNIT( 10 ) );

            int oldSnapsPerLineVal = -1;
            if (type == ModifyType.ItemCount)
            {
                oldSnapsPerLineVal = (int)m_CharCount.CurrentValue;
            }

            m_CharCount.SetRange(itemGap, itemCount);
            m_CharSpacing.SetRange(m_DefFontSize, m_PageWidth / itemGap);

            if (type == ModifyType.ItemCount && oldSnapsPerLineVal != -1)
            {
                oldSnapsPerLineVal = ValueHelper.GetValidValue(oldSnapsPerLineVal, itemGap, itemCount);
                m_CharCount.Value = oldSnapsPerLineVal;
                OnUpdateUI("charCountChanged");
            }

            // A stored spacing of zero means no grid. In that case the defaults are used: the
            // default line spacing, and twice the font size for characters. Each is then converted
            // into its count.
            if (type == ModifyType.ItemSpacing)
            {
                if ( Set.GetInt( LineGridID ) == 0 )
                    m_LineSpacing.Value = m_DefLineSpacing;
                else
                    m_LineSpacing.Value = Set.GetInt( LineGridID );

                OnUpdateUI("LineSpacingChanged");

                if ( Set.GetInt( CharGridID ) == 0 )
                    m_CharSpacing.Value = m_DefFontSize * 2;
                else
                    m_CharSpacing.Value = Set.GetInt( CharGridID );

                OnUpdateUI("CharSpacingChanged");
            }

            return true;
        }
    }
}
