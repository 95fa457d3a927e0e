/*
 * Lazily created shared object that owns the single HocrView together with the scale percentages
 * and rotation angle that the view's DrawImage overloads read. A path-based or auto-fitted draw
 * writes into these values by ref. The constants give limits and defaults in percent and degrees.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Talretec.Foundation.UI;
using Talretec.Office.UI;

namespace Hocr.View
{
    /// <summary>
    /// HocrViewManager
    /// </summary>
    public sealed class HocrViewManager : IDisposable
    {
        public const double minScaleValue = 10;
        public const double maxScaleValue = 300;
        public const double scaleValueInc = 5;
        public const double rightAngle = 90;
        public const double defaultScaleValue = 100;
        public const double defaultRotateAngle = 0;

        private static HocrViewManager s_Instance;
        public static HocrViewManager Instance
        {
            get
            {
                // Creating the instance also builds a WPF UserControl, so the first access must
                // happen on an STA thread; the creation is not synchronized.
                if (s_Instance == null)
                {
                    s_Instance = new HocrViewManager();
                }

                return s_Instance;
            }
        }

        public HocrView View
        {
            get;
            private set;
        }

        /// <summary>
        /// ScaleX and ScaleY are fields rather than properties so that HocrView can pass them by
        /// ref and store the fitted scale directly.
        /// </summary>
        public double ScaleX;

        public double ScaleY;

        public double RotateAngle;

        /// <summary>
        /// HocrViewManager 생성자
        /// </summary>
        public HocrViewManager()
        {
            this.View = new HocrView();
            // Both stay 0 until the first auto-fitted draw fills them in.
            this.ScaleX = 0;
            this.ScaleY = 0;
            this.RotateAngle = 0;
        }

        // Flag: Has Dispose already been called?
        bool disposed = false;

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
                // After disposal, Instance keeps returning this manager, whose View is then null.
                if (this.View != null)
                {
                    this.View.Dispose();
                    this.View = null;
                }
            }

            this.disposed = true;
        }
    }

}
