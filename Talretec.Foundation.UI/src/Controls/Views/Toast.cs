/*
 * Shows a short message in a popup near the bottom centre of a target area and closes it again
 * after ShowingTime. The constructor builds the content once: a text block inside a bordered box
 * with system info colours. It also sets up placement through a custom callback and hooks a
 * DispatcherTimer. Each ShowUsingRect call replaces the text and target, reopens the popup and
 * restarts the timer, so only the latest message is shown, for a full interval. When the timer
 * ticks, it stops itself and closes the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 문서 영역 아래쪽 가운데에 잠시 떴다가 사라지는 알림 글
    /// </summary>
    public sealed class Toast : IDisposable
    {
        /// <summary>
        /// 알림이 떠 있는 시간
        /// </summary>
        private static readonly TimeSpan ShowingTime = TimeSpan.FromSeconds(3);

        /// <summary>
        /// A single popup and text block are reused for every message, never recreated.
        /// </summary>
        private readonly Popup popup = new Popup();
        private readonly TextBlock partText = new TextBlock();
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private bool disposed = false;

        public Toast(Engine engine)
        {
            this.Engine = engine;
            this.partText.Margin = new Thickness(12, 6, 12, 6);
            this.partText.TextWrapping = TextWrapping.Wrap;
            Border border = new Border();
            border.Background = SystemColors.InfoBrush;
            border.BorderBrush = SystemColors.ActiveBorderBrush;
            border.BorderThickness = new Thickness(1);
            border.Child = this.partText;
            this.popup.Child = border;
            this.popup.AllowsTransparency = true;
            // StaysOpen is true, so a click elsewhere does not close the toast; only the timer or
            // Dispose closes it.
            this.popup.StaysOpen = true;
            this.popup.Placement = PlacementMode.Custom;
            this.popup.CustomPopupPlacementCallback = this.PlacePopup;
            this.timer.Interval = ShowingTime;
            this.timer.Tick += timer_Tick;
        }

        public Engine Engine { get; private set; }

        /// <summary>
        /// target 위에 알림을 띄운다. workingRect가 비어 있지 않으면 target 안의 그 영역 아래쪽에 띄운다.
        /// </summary>
        public void ShowUsingRect(FrameworkElement target, string message, Rect workingRect)
        {
            // After Dispose, or with no target, the call does nothing.
            if (this.disposed || target == null)
                return;
            // The timer is stopped first, so a message shown while another is still up gets its
            // own full three seconds.
            this.timer.Stop();
            this.partText.Text = message;
            this.popup.PlacementTarget = target;
            // An empty rectangle means the whole target area, taken from its current actual size.
            this.popup.PlacementRectangle = workingRect.IsEmpty ? new Rect(0, 0, target.ActualWidth, target.ActualHeight) : workingRect;
            // The popup is closed before it is reopened. Setting IsOpen to true while it is
            // already open changes nothing, so without the close step the popup would not be
            // placed again for the new target and text.
            this.popup.IsOpen = false;
            this.popup.IsOpen = true;
            this.timer.Start();
        }

        private CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
        {
            // 좌표는 PlacementRectangle의 왼쪽 위가 원점이다.
            Point point = new Point((targetSize.Width - popupSize.Width) / 2, targetSize.Height - popupSize.Height - 20);
            // For example, with a 800×600 placement rectangle and a 200×40 popup, the point is
            // ((800−200)/2, 600−40−20) = (300, 540). That centres the popup horizontally with its
            // bottom 20 units above the lower edge. Only this one placement is offered.
            return new CustomPopupPlacement[] { new CustomPopupPlacement(point, PopupPrimaryAxis.None) };
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped so that it ticks only once for each ShowUsingRect call.
            this.timer.Stop();
            this.popup.IsOpen = false;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            // The flag is set first, so that any later ShowUsingRect call returns at once.
            this.disposed = true;
            this.timer.Stop();
            this.timer.Tick -= timer_Tick;
            this.popup.IsOpen = false;
            this.popup.PlacementTarget = null;
            this.Engine = null;
        }
    }
}
