/*
 * A Popup that shows one PopupBorderImpl as its Child, opening below its placement target without
 * animation and closing on a click outside it. The border closes this popup itself through its
 * Parent. Dispose runs once and only drops the field reference, leaving the border set as Child.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public sealed class TourPopupImpl : Popup
    {
        private PopupBorderImpl popupBorder;

        static TourPopupImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TourPopupImpl), new FrameworkPropertyMetadata(typeof(TourPopupImpl)));
        }

        public TourPopupImpl(PopupBorderImpl border)
        {
            popupBorder = border;
            Child = popupBorder;
            PopupAnimation = PopupAnimation.None;
            StaysOpen = false;
            Placement = PlacementMode.Bottom;
        }

        #region IDisposable


        private bool disposed = false;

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
                popupBorder = null;
            }

            disposed = true;
        }
        #endregion IDisposable

    }
}
