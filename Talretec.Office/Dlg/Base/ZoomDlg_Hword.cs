using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Zoom dialog of the word processor: the fixed choices, the user's value, fit to width, page
    /// and text, and several pages side by side (rows IDC_MultiPageRow by columns
    /// IDC_MultiPageCol). The site computes what the fit choices give for the current document.
    /// </summary>
    public class ZoomDlg_Hword : ZoomDlg
    {
        /// <summary>
        /// Computes zoom percentages from the active view.
        /// </summary>
        public interface IZoomDlgSite
        {
            /// <summary>
            /// The percentage of a fit type (ZoomType.ZoomFitPage, ZoomFitWidth or ZoomFitText).
            /// </summary>
            int ComputeZoomFit(int zoomType);

            /// <summary>
            /// The percentage that shows rows by cols pages.
            /// </summary>
            int ComputeZoomMultiPage(int row, int col);
        }

        private static readonly ZoomType[] radioTypes =
        {
            ZoomType.Zoom200, ZoomType.Zoom150, ZoomType.Zoom100, ZoomType.Zoom75, ZoomType.Zoom50, ZoomType.ZoomUser,
            ZoomType.ZoomFitWidth, ZoomType.ZoomFitPage, ZoomType.ZoomFitText, ZoomType.ZoomMultiPage
        };

        private Spin rowSpin;
        private Spin colSpin;
        private bool disposed;

        public ZoomDlg_Hword(Engine engine)
            : base(engine, "common_zoom_dlg_hword.xml")
        {
        }

        /// <summary>
        /// Set by the actor before the dialog is shown; without a site the fit choices keep the
        /// shown value.
        /// </summary>
        public IZoomDlgSite DlgSite { get; set; }

        protected override IList<ZoomType> RadioTypes
        {
            get { return radioTypes; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                if (rowSpin != null)
                {
                    rowSpin.Commanding -= new EventHandler(MultiPage_Commanding);
                    rowSpin = null;
                }
                if (colSpin != null)
                {
                    colSpin.Commanding -= new EventHandler(MultiPage_Commanding);
                    colSpin = null;
                }
                DlgSite = null;
            }
            disposed = true;
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            if (rowSpin == null)
            {
                // The spins are looked up before the base reads the set, because the base
                // computes the zoom of the chosen type.
                base.OnInitDialog();
                rowSpin = Find("IDC_MultiPageRow", true) as Spin;
                colSpin = Find("IDC_MultiPageCol", true) as Spin;
                foreach (Spin spin in new Spin[] { rowSpin, colSpin })
                {
                    if (spin == null)
                    {
                        continue;
                    }
                    spin.Min = 1;
                    spin.Max = 10;
                    spin.Increase = 1;
                    if (spin.Value < 1)
                    {
                        spin.Value = 1;
                    }
                    spin.Commanding += new EventHandler(MultiPage_Commanding);
                }
                OnZoomTypeChanged(SelectedType);
                return;
            }
            base.OnInitDialog();
        }

        protected override double? ComputePercent(ZoomType type)
        {
            if (DlgSite == null)
            {
                return null;
            }
            if (type == ZoomType.ZoomMultiPage)
            {
                return DlgSite.ComputeZoomMultiPage(GetCount(rowSpin), GetCount(colSpin));
            }
            if (type == ZoomType.ZoomFitPage || type == ZoomType.ZoomFitWidth || type == ZoomType.ZoomFitText)
            {
                return DlgSite.ComputeZoomFit((int)type);
            }
            return null;
        }

        protected override void OnZoomTypeChanged(ZoomType type)
        {
            base.OnZoomTypeChanged(type);
            bool isMultiPage = type == ZoomType.ZoomMultiPage;
            if (rowSpin != null)
            {
                rowSpin.IsEnabled = isMultiPage;
            }
            if (colSpin != null)
            {
                colSpin.IsEnabled = isMultiPage;
            }
        }

        private static int GetCount(Spin spin)
        {
            if (spin == null)
            {
                return 1;
            }
            return Math.Max(1, (int)Math.Round(spin.Value));
        }

        private void MultiPage_Commanding(object sender, EventArgs e)
        {
            if (SelectedType == ZoomType.ZoomMultiPage)
            {
                OnZoomTypeChanged(ZoomType.ZoomMultiPage);
            }
        }
    }
}
