/*
 * Carries the details of a timeline item change: the action taken, a time delta and a horizontal
 * delta.
 */
using System;

namespace Lannelia.Controls.Widget
{
    #region TimeLineItemChangedEventArgs

    internal class TimeLineItemChangedEventArgs : EventArgs
    {
        public TimeLineAction Action { get; set; }
        public TimeSpan DeltaTime { get; set; }
        public double DeltaX { get; set; }
    }

    #endregion
}
