using System;
using System.Windows;
using Talretec.Controls.Native;

namespace Talretec.Util
{
    /// <summary>
    /// Tells which event a widget raised through its one Commanding handler.
    /// </summary>
    public static class EventUtil
    {
        /// <summary>
        /// The name of a named or routed event ("Click", "GotFocus"...); null for any other
        /// argument, including null.
        /// </summary>
        public static string GetEventName(EventArgs e)
        {
            NamedEventArgs named = e as NamedEventArgs;
            if (named != null)
                return named.Name;
            RoutedEventArgs routed = e as RoutedEventArgs;
            if (routed != null && routed.RoutedEvent != null)
                return routed.RoutedEvent.Name;
            return null;
        }
    }
}
