/*
 * Lists the names of a chart's data series and returns the index of the one picked. OnInitDialog
 * sets the caption from isTrendline, fills the list from the array item seriesItemId and selects
 * the first entry. Pressing OK or double-clicking an entry writes the selection into item 0. The
 * double-click handler is attached once in OnInitDialog and removed in Dispose.
 */
using System.Windows.Input;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Asks to which data series of a chart a trendline (or error bars) is added. The series
    /// names come from the array item seriesItemId of the dialog set; the index picked goes back
    /// in item 0.
    /// </summary>
    public class AddTrendlineDlg : ParameterSetDlg
    {
        /// <summary>The index of the series picked (int, out).</summary>
        public const int PARA_SERIES_INDEX_ID = 0;

        /// <summary>
        /// Id of the array item in the dialog set that holds the series names; it is read only in
        /// OnInitDialog.
        /// </summary>
        private readonly int seriesItemId;
        private readonly bool isTrendline;
        private List seriesList;
        private bool disposed;

        public AddTrendlineDlg(Engine engine, int seriesItemId, bool isTrendline)
            : base(engine, "common_add_trendline_dlg.xml")
        {
            this.seriesItemId = seriesItemId;
            this.isTrendline = isTrendline;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing && seriesList != null)
            {
                seriesList.ItemDoubleClick -= new MouseButtonEventHandler(seriesList_ItemDoubleClick);
                seriesList = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // When the string is missing or empty, the caption from the layout stays.
            string caption = Engine.StringManager.GetString(isTrendline ? "IDS_AddTrendline" : "IDS_AddErrorBar", ContainerType.Dialog, false);
            if (string.IsNullOrEmpty(caption) == false)
            {
                Caption = caption;
            }

            // The lookup and subscription run only on the first init, so a repeated init never
            // attaches the handler twice.
            if (seriesList == null)
            {
                seriesList = Find("IDC_SeriesList") as List;
                if (seriesList != null)
                {
                    seriesList.ItemDoubleClick += new MouseButtonEventHandler(seriesList_ItemDoubleClick);
                }
            }
            if (seriesList == null)
            {
                return;
            }

            // The list is cleared first so that a repeated init replaces the entries instead of
            // adding to them.
            seriesList.Clear();
            if (Set != null && Set.ItemExist(seriesItemId))
            {
                TalretecParameterArray names = Set.GetItemArray(seriesItemId);
                if (names != null)
                {
                    for (int i = 0; i < names.GetCount(); i++)
                    {
                        seriesList.Add(new Data(names.GetString(i)));
                    }
                    // The array is disposed once its strings have been copied into the list.
                    names.Dispose();
                }
            }
            // Preselecting the first entry lets OK return index 0 even when the user picks
            // nothing; an empty list keeps its selection as it was.
            if (seriesList.Count > 0)
            {
                seriesList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The selected series goes to item 0; with none selected the item stays absent.
        /// </summary>
        protected override void OnOK()
        {
            if (Set == null)
            {
                // Gives the result a set to go into when the caller passed none.
                Set = new TalretecParameterSet(0);
            }
            if (seriesList != null && seriesList.SelectedIndex >= 0)
            {
                Set.SetInt(PARA_SERIES_INDEX_ID, seriesList.SelectedIndex);
            }
            base.OnOK();
        }

        /// <summary>
        /// A double-click takes the same path as OK, so the clicked series is written to item 0.
        /// </summary>
        private void seriesList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnOK();
        }
    }
}
