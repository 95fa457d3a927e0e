/*
 * Zoom dialog with six preset radio choices and a custom percent spin box. On open it selects the
 * preset that matches the current rounded horizontal scale, or the custom choice, and the spin
 * shows that value. Picking a preset copies its level into the spin, and the spin can be edited
 * only for the custom choice. On OK the chosen level becomes Factor, which the caller reads after
 * ShowDialog returns true.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hocr.View;

namespace Hocr.Dlg
{
    internal sealed class ZoomDlg : Dialog
    {
        private bool disposed = false;

        /// <summary>
        /// The values are radio indexes, so their order must follow the order of the radio buttons
        /// and the index checks below.
        /// </summary>
        public enum ZoomType
        {
            Zoom33 = 0,
            Zoom50 = 1,
            Zoom75 = 2,
            Zoom100 = 3,
            Zoom200 = 4,
            Zoom300 = 5,
            UserDefine = 6,
            
        }
        /// <summary>
        /// Percent levels for presets 0 to 5; the last one also caps the spin box.
        /// </summary>
        private const double ZoomLevel1 = 33.0;
        private const double ZoomLevel2 = 50.0;
        private const double ZoomLevel3 = 75.0;
        private const double ZoomLevel4 = 100.0;
        private const double ZoomLevel5 = 200.0;
        private const double ZoomLevel6 = 300.0;

        private const double ZoomIncrease = 1.0;
        // binding
        private ISelectEditable FactorRadio { get; set; }
        private INumberEditable PercentEdit { get; set; }
        /// <summary>
        /// Set only in OnOK; it stays 0 if the dialog is cancelled.
        /// </summary>
        public double Factor { get; private set; }

        // construct
        public ZoomDlg(Engine engine)
            : base(engine, "hocr_zoom_dlg.xml")
        {

        }

        // dispose
        protected override void Dispose(bool disposing)
        {
            // Event handlers are detached only on explicit disposal, and a second Dispose call
            // does nothing.
            if (disposed == true)
                return;

            // Unregister Event
            if (disposing == true)
                UnregisterEvent();

            base.Dispose(disposing);
            disposed = true;
        }

        // unregister event
        private void UnregisterEvent()
        {
            if (FactorRadio != null)
                FactorRadio.Commanding -= FactorRadio_Commanding;

        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // get binding
            Spin hasPercentEdit = Find("IDC_Percent", true) as Spin;
            // A missing spin or radio control ends setup early, leaving the handler unattached and
            // no choice selected.
            if (hasPercentEdit == null)
                return;
            PercentEdit = hasPercentEdit;
            if (PercentEdit == null)
                return;
            // The spin range is 10 to 300 percent in steps of 1, the same limits the zoom step
            // commands use.
            hasPercentEdit.Min = 10;
            hasPercentEdit.Max = ZoomLevel6;
            hasPercentEdit.Increase = ZoomIncrease;

            Radio hasFactorRadio = Find("IDC_Zoom", true) as Radio;
            if (hasFactorRadio == null)
                return;
            FactorRadio = hasFactorRadio;
            if (FactorRadio == null)
                return;
            FactorRadio.Commanding += FactorRadio_Commanding;

            // Rounding lets a scale like 49.6 match the 50 preset; 37 matches no preset and
            // selects the custom choice.
            double dScaleX = Math.Round(HocrViewManager.Instance.ScaleX);

            PercentEdit.Value = dScaleX;

            int iSelectIndex = -1;
            if (dScaleX == ZoomLevel1)
            {
                iSelectIndex = (int)ZoomType.Zoom33;
            }
            else if (dScaleX == ZoomLevel2) 
            {
                iSelectIndex = (int)ZoomType.Zoom50;
            }
            else if (dScaleX == ZoomLevel3) 
            {
                iSelectIndex = (int)ZoomType.Zoom75;
            }
            else if (dScaleX == ZoomLevel4) 
            {
                iSelectIndex = (int)ZoomType.Zoom100;
            }
            else if (dScaleX == ZoomLevel5) 
            {
                iSelectIndex = (int)ZoomType.Zoom200;
            }
            else if (dScaleX == ZoomLevel6) 
            {
                iSelectIndex = (int)ZoomType.Zoom300;
            }
            else 
            {
                iSelectIndex = (int)ZoomType.UserDefine;
            }

            FactorRadio.SelectedIndex = iSelectIndex;

            // Must come after the selection is set, so the spin's enabled state matches the
            // initial choice.
            UpdatePercentEditState();
        }

        protected override void OnOK()
        {
            // Preset indexes map to fixed levels and index 6 takes the spin value; any other index
            // returns without calling base.OnOK.
            if (FactorRadio.SelectedIndex == 0)
            {
                Factor = ZoomLevel1;
            }
            else if (FactorRadio.SelectedIndex == 1)
            {
                Factor = ZoomLevel2;
            }
            else if (FactorRadio.SelectedIndex == 2)
            {
                Factor = ZoomLevel3;
            }
            else if (FactorRadio.SelectedIndex == 3)
            {
                Factor = ZoomLevel4;
            }
            else if (FactorRadio.SelectedIndex == 4)
            {
                Factor = ZoomLevel5;
            }
            else if (FactorRadio.SelectedIndex == 5)
            {
                Factor = ZoomLevel6;
            }
            else if (FactorRadio.SelectedIndex == 6)
            {
                Factor = PercentEdit.Value;
            }
            else
            {
                return;
            }

            base.OnOK();
        }

        /// <summary>
        /// Keeps the spin in step with the chosen preset; the custom choice keeps the current spin
        /// value, so the user edits from it.
        /// </summary>
        void FactorRadio_Commanding(object sender, EventArgs e)
        {
            // set enable
            if (FactorRadio.SelectedIndex == 0)
            {
                PercentEdit.Value = ZoomLevel1;
            }
            else if (FactorRadio.SelectedIndex == 1)
            {
                PercentEdit.Value = ZoomLevel2;
            }
            else if (FactorRadio.SelectedIndex == 2)
            {
                PercentEdit.Value = ZoomLevel3;
            }
            else if (FactorRadio.SelectedIndex == 3)
            {
                PercentEdit.Value = ZoomLevel4;
            }
            else if (FactorRadio.SelectedIndex == 4)
            {
                PercentEdit.Value = ZoomLevel5;
            }
            else if (FactorRadio.SelectedIndex == 5)
            {
                PercentEdit.Value = ZoomLevel6;
            }
            else if (FactorRadio.SelectedIndex == 6)
            {

            }
            else
            {
                // An out-of-range index skips the enabled-state update.
                return;
            }

            UpdatePercentEditState();
        }

        private void UpdatePercentEditState()
        {
            // Only the custom choice lets the user type a percent.
            if (FactorRadio.SelectedIndex == 6)
            {
                PercentEdit.IsEnabled = true;
            }
            else
            {
                PercentEdit.IsEnabled = false;
            }
        }

    }
}
