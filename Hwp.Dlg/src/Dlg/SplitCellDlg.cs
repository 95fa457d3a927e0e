/*
 * Split-cell dialog whose page binds row and column counts, a distribute-height check and a merge
 * check to parameter set items. Two handlers keep at least one of the rows or columns boxes
 * checked, and the spin and distribute-height controls are enabled to match. The static uflags
 * packs the three check states. OnUpdateData writes uflags on save and restores the boxes from it
 * on load. Each new page resets uflags to rows-only.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    /// <summary>
    /// Passes a newly created SplitCellPage to the base class instead of a dialog name.
    /// </summary>
    sealed class SplitCellDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public SplitCellDlg(Engine engine)
            : base(engine, "common_split_cell_dlg_hwp.xml", new SplitCellPage())
        {
        }
    }

    public class SplitCellPage : DialogPage
    {
        private AbstractControl m_cCheckDH;
        private AbstractControl m_cCheckRows;
        private AbstractControl m_cCheckCols;
        private AbstractControl m_cSpinCols;
        private AbstractControl m_cSpinRows;
        private AbstractControl m_cCheckMerge;
        /// <summary>
        /// Bit 2 is rows, bit 1 is columns and bit 0 is distribute height. The field is static, so
        /// all pages share the same value.
        /// </summary>
        private static uint uflags;

        public SplitCellPage()
        {
            // Sets 4, binary 100, meaning rows on and columns and distribute height off, each time
            // a page is constructed.
            uflags = 0x4;
        }

        protected override void OnInitControls(ControlEventManager eventManager)
        {
            base.OnInitControls(eventManager);

            m_cCheckDH = AbstractControlGroup.Get("IDC_DISTRIBUTE_HEIGHT");
            m_cCheckCols = AbstractControlGroup.Get("IDC_CHECK_COLS");
            m_cCheckRows = AbstractControlGroup.Get("IDC_CHECK_ROWS");
            m_cSpinCols = AbstractControlGroup.Get("IDC_SPIN_COLS");
            m_cSpinRows = AbstractControlGroup.Get("IDC_SPIN_ROWS");
            m_cCheckMerge = AbstractControlGroup.Get("IDC_MERGE");

            // Only the rows and columns check boxes get handlers; the other controls change only
            // through them or through binding.
            eventManager.AddHandler(m_cCheckCols, new ControlEventHandler(OnCheckCols));
            eventManager.AddHandler(m_cCheckRows, new ControlEventHandler(OnCheckRows));
        }

        protected override void OnInitPage()
        {
            base.OnInitPage();

            // Both counts accept values from 2 to 63.
            m_cSpinRows.SetRange(2, 63);
            m_cSpinCols.SetRange(2, 63);

            // Merge starts unchecked and is enabled only when item 16389 equals 1.
            bool bUpDownConvertible = (ParameterSetBinder.Set.GetUInt(16389) == 1);

            m_cCheckMerge.IsChecked = false;
            m_cCheckMerge.IsEnabled = bUpDownConvertible;

            // The enabled states follow whatever the rows and columns boxes hold at this point.
            m_cSpinRows.IsEnabled = (bool)m_cCheckRows.IsChecked;
            m_cCheckDH.IsEnabled = (bool)m_cCheckRows.IsChecked;
            m_cSpinCols.IsEnabled = (bool)m_cCheckCols.IsChecked;
        }

        protected override void OnBindData(ParameterSetBinder binder)
        {
            base.OnBindData(binder);

            // Columns and rows bind to items 16384 and 16385 with 5 as the last argument.
            // Distribute height and merge bind to 16386 and 16387.
            binder.BindRangeable("IDC_SPIN_COLS", 16384, 5);
            binder.BindRangeable("IDC_SPIN_ROWS", 16385, 5);
            binder.BindCheckable("IDC_DISTRIBUTE_HEIGHT", 16386);
            binder.BindCheckable("IDC_MERGE", 16387);
        }

        /// <summary>
        /// Always returns true, whatever the base call returned.
        /// </summary>
        protected override bool OnUpdateData(bool saveAndValidate)
        {
            base.OnUpdateData(saveAndValidate);

            if (saveAndValidate)
            {
                // With rows off, the row count and distribute-height items are removed, so the set
                // keeps only the chosen splits.
                if (m_cCheckRows.IsChecked == false)
                {
                    ParameterSetBinder.Set.RemoveItem(16385);
                    ParameterSetBinder.Set.RemoveItem(16386);
                }
                if (m_cCheckCols.IsChecked == false)
                {
                    ParameterSetBinder.Set.RemoveItem(16384);
                }

                int a = (m_cCheckRows.IsChecked == true) ? 1 : 0;
                int b = (m_cCheckCols.IsChecked == true) ? 1 : 0;
                int c = (m_cCheckDH.IsChecked == true) ? 1 : 0;
                // Example: rows on, columns off and height on give a=1, b=0, c=1, so
                // (1<<2)|(0<<1)|1 = 5.
                uflags = (uint)((a << 2) | (b << 1) | c);
            }
            else
            {
                // For the constructor's value 4 this yields rows true, columns false and height
                // false.
                bool rowsChecked = ((uflags >> 2) & 0x1) == 0x1;
                bool colsChecked = ((uflags >> 1) & 0x1) == 0x1;
                bool dhChecked = ((uflags >> 0) & 0x1) == 0x1;

                m_cCheckRows.IsChecked = rowsChecked;
                m_cCheckCols.IsChecked = colsChecked;
                m_cCheckDH.IsChecked = dhChecked;
            }

            return true;
        }

        //------------------------------------------------------------------------------------------
        private void OnCheckCols(string id, string eventName)
        {
            // Keeps at least one split checked: unchecking columns while rows is off re-checks
            // rows and enables its spin and distribute-height box.
            bool bChecked = m_cCheckCols.IsChecked == true;
            m_cSpinCols.IsEnabled = bChecked;

            if (bChecked == false && m_cCheckRows.IsChecked == false)
            {
                m_cCheckRows.IsChecked = true;
                m_cSpinRows.IsEnabled = true;
                m_cCheckDH.IsEnabled = true;
            }
        }

        private void OnCheckRows(string id, string eventName)
        {
            bool bChecked = m_cCheckRows.IsChecked == true;
            m_cSpinRows.IsEnabled = bChecked;

            // Mirror of OnCheckCols: unchecking rows while columns is off re-checks columns and
            // enables its spin.
            if (bChecked == false && m_cCheckCols.IsChecked == false)
            {
                m_cCheckCols.IsChecked = true;
                m_cSpinCols.IsEnabled = true;
            }

            // Distribute height is enabled only while rows is checked. It is set after the
            // fallback above, so it still ends up disabled when rows was just unchecked.
            m_cCheckDH.IsEnabled = bChecked;
        }
    }
}
