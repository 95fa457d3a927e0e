/*
 * Carries an event's name in an EventArgs built only through the Create factories, which take the
 * routed event name from routed arguments.
 */
using System;
using System.Windows;

namespace Talretec.Controls.Native
{
    public class NamedEventArgs : EventArgs, IDisposable
    {
        private bool disposed;

        public string Name { get; set; }

        private NamedEventArgs(string name)
        {
            Name = name;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Disposal only clears Name, and repeated calls do nothing.
            if (disposing)
            {
                this.Name = null;
            }
            disposed = true;
        }

        public static NamedEventArgs Create(EventArgs args)
        {
            NamedEventArgs eventArgs = null;
            if (args is RoutedEventArgs)
            {
                eventArgs = new NamedEventArgs((args as RoutedEventArgs).RoutedEvent.Name);
            }
            else
            {
                // Any other arguments, including null, give a null Name.
                eventArgs = new NamedEventArgs(null);
            }
            return eventArgs;
        }

        public static NamedEventArgs Create(string name)
        {
            return new NamedEventArgs(name);
        }
    }
}
