using System;
using Talretec.Foundation.Interface;

namespace Hocr.View
{
    public sealed class HocrViewManager : IDisposable
    {
        #region Constant
        /// <summary>
        /// Scales are percentages (100 means actual pixel size), limited to 10 to 300, with 5 as
        /// the zoom step size.
        /// </summary>
        public const double minScaleValue = 10.0;
        public const double maxScaleValue = 300.0;
        public const double scaleValueInc = 5.0;
        public const double rightAngle = 90.0;
        public const double defaultScaleValue = 100.0;
        public const double defaultRotateAngle = 0.0;
        #endregion //Constant

        #region Variable
        /// <summary>
        /// Shared zoom for the image view, passed into it by ref so an auto-fit draw can write the
        /// result back here. Both stay 0 until such a draw runs.
        /// </summary>
        public double ScaleX;
        public double ScaleY;
        /// <summary>
        /// One rotation angle per page index, sized to OcrManager.MaxImageCount, so any page index
        /// must stay below that count.
        /// </summary>
        public double[] RotateAngles;
        #endregion //Variable

        #region field
        private bool disposed;

        /// <summary>
        /// Lazily created by Instance on first access and then reused.
        /// </summary>
        private static HocrViewManager s_Instance;
        #endregion //field

        #region property
        public HocrMainView MainView
        {
            get;
            private set;
        }
        #endregion //proerty

        #region constructors
        public HocrViewManager()
        {
            MainView = new HocrMainView();
            ScaleX = 0.0;
            ScaleY = 0.0;
            RotateAngles = new double[Talretec.Office.Dlg.OcrManager.MaxImageCount];
        }
        #endregion //constructors

        #region public method
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                RotateAngles = null;

                if (MainView != null)
                {
                    // MainView is disposed here, and the field is set to null so a repeated
                    // Dispose cannot dispose it twice.
                    MainView.Dispose();
                    MainView = null;
                }
            }

            disposed = true;
        }
        #endregion //public method
        
        #region public static method
        public static HocrViewManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HocrViewManager();
                }

                return s_Instance;
            }
        }
        #endregion //public method
    }
}
