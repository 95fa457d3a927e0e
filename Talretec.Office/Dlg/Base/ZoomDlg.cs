using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Zoom dialog: a radio group of zoom choices (IDC_Zoom and its sibling radios, in the order
    /// of RadioTypes) and a percent spin (IDC_Percent). The set carries the choice as a ZoomType
    /// number and the zoom as a percentage.
    /// </summary>
    public class ZoomDlg : ParameterSetDlg
    {
        /// <summary>
        /// Item ids of the dialog set.
        /// </summary>
        public enum ItemId
        {
            ZoomType = 0,
            ZoomValue = 1
        }

        /// <summary>
        /// Zoom states the view reports for its fit modes (the toolbar shows a name instead of a
        /// percentage for them).
        /// </summary>
        public const int Toolbar_ZoomPageFit = 1;
        public const int Toolbar_ZoomPageWidth = 2;
        public const int Toolbar_ZoomTextFit = 3;

        public const double MinPercent = 10;
        public const double MaxPercent = 500;

        private static readonly ZoomType[] commonRadioTypes =
        {
            ZoomType.Zoom200, ZoomType.Zoom150, ZoomType.Zoom100, ZoomType.Zoom75, ZoomType.Zoom50, ZoomType.ZoomUser
        };

        private Radio zoomRadio;
        private Spin percentSpin;
        private bool isUpdating;
        private bool disposed;

        public ZoomDlg(Engine engine)
            : this(engine, "common_zoom_dlg.xml")
        {
        }

        protected ZoomDlg(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        /// <summary>
        /// The zoom type of each radio of the IDC_Zoom group, in layout order.
        /// </summary>
        protected virtual IList<ZoomType> RadioTypes
        {
            get { return commonRadioTypes; }
        }

        /// <summary>
        /// The type chosen in the radio group; ZoomUser when nothing is chosen.
        /// </summary>
        protected ZoomType SelectedType
        {
            get
            {
                if (zoomRadio == null)
                {
                    return ZoomType.ZoomUser;
                }
                int index = zoomRadio.SelectedIndex;
                if (index < 0 || index >= RadioTypes.Count)
                {
                    return ZoomType.ZoomUser;
                }
                return RadioTypes[index];
            }
            set
            {
                if (zoomRadio != null)
                {
                    zoomRadio.SelectedIndex = RadioTypes.IndexOf(value);
                }
            }
        }

        /// <summary>
        /// The percentage shown in the spin.
        /// </summary>
        protected double Percent
        {
            get { return percentSpin != null ? percentSpin.Value : 100; }
            set
            {
                if (percentSpin != null)
                {
                    isUpdating = true;
                    percentSpin.Value = Math.Max(MinPercent, Math.Min(MaxPercent, value));
                    isUpdating = false;
                }
            }
        }

        /// <summary>
        /// The percentage of a fixed choice; 0 for the others.
        /// </summary>
        public static double GetPresetPercent(ZoomType type)
        {
            switch (type)
            {
                case ZoomType.Zoom200:
                    return 200;
                case ZoomType.Zoom150:
                    return 150;
                case ZoomType.Zoom100:
                    return 100;
                case ZoomType.Zoom75:
                    return 75;
                case ZoomType.Zoom50:
                    return 50;
                default:
                    return 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                if (zoomRadio != null)
                {
                    zoomRadio.Commanding -= new EventHandler(ZoomRadio_Commanding);
                    zoomRadio = null;
                }
                if (percentSpin != null)
                {
                    percentSpin.Commanding -= new EventHandler(PercentSpin_Commanding);
                    percentSpin = null;
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (zoomRadio == null)
            {
                zoomRadio = Find("IDC_Zoom", true) as Radio;
                if (zoomRadio != null)
                {
                    zoomRadio.Commanding += new EventHandler(ZoomRadio_Commanding);
                }
                percentSpin = Find("IDC_Percent", true) as Spin;
                if (percentSpin != null)
                {
                    percentSpin.Min = MinPercent;
                    percentSpin.Max = MaxPercent;
                    percentSpin.Increase = 1;
                    percentSpin.Commanding += new EventHandler(PercentSpin_Commanding);
                }
            }
            double percent = 100;
            ZoomType type = ZoomType.ZoomUser;
            if (Set != null)
            {
                if (Set.ItemExist((int)ItemId.ZoomValue))
                {
                    percent = Set.GetFloat((int)ItemId.ZoomValue);
                }
                if (Set.ItemExist((int)ItemId.ZoomType))
                {
                    int value = Set.GetUInt((int)ItemId.ZoomType);
                    if (Enum.IsDefined(typeof(ZoomType), value))
                    {
                        type = (ZoomType)value;
                    }
                }
            }
            // A fixed choice that does not match the shown zoom, or one this layout lacks, shows
            // as the user's value.
            if (!RadioTypes.Contains(type) || (GetPresetPercent(type) != 0 && GetPresetPercent(type) != Math.Round(percent)))
            {
                type = ZoomType.ZoomUser;
            }
            Percent = percent;
            SelectedType = type;
            OnZoomTypeChanged(type);
        }

        protected override void OnOK()
        {
            if (Set != null)
            {
                Set.SetUInt((int)ItemId.ZoomType, BriraTor.Def.PIT_UI4, (int)SelectedType);
                Set.SetFloat((int)ItemId.ZoomValue, BriraTor.Def.PIT_F, (float)Math.Round(Percent));
            }
            base.OnOK();
        }

        /// <summary>
        /// The percentage a fit or multi-page choice gives; null when the dialog cannot tell (the
        /// shown value is then kept and the view computes the fit).
        /// </summary>
        protected virtual double? ComputePercent(ZoomType type)
        {
            return null;
        }

        /// <summary>
        /// Shows the percentage of the new choice and enables the spin for the user's value only.
        /// </summary>
        protected virtual void OnZoomTypeChanged(ZoomType type)
        {
            double preset = GetPresetPercent(type);
            if (preset != 0)
            {
                Percent = preset;
            }
            else if (type != ZoomType.ZoomUser)
            {
                double? computed = ComputePercent(type);
                if (computed.HasValue)
                {
                    Percent = computed.Value;
                }
            }
            if (percentSpin != null)
            {
                percentSpin.IsEnabled = type == ZoomType.ZoomUser;
            }
        }

        private void ZoomRadio_Commanding(object sender, EventArgs e)
        {
            OnZoomTypeChanged(SelectedType);
        }

        private void PercentSpin_Commanding(object sender, EventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            // Typing a value makes it the user's choice.
            if (SelectedType != ZoomType.ZoomUser)
            {
                SelectedType = ZoomType.ZoomUser;
                OnZoomTypeChanged(ZoomType.ZoomUser);
            }
        }
    }
}
