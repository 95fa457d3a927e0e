/*
 * Event data carrying a Handled flag that starts out false.
 */
using System;
namespace Talretec.Controls.Views
{
    public class DRMEventArgs : EventArgs
    {
        public bool Handled { get; set; }
        public DRMEventArgs()
        {
            Handled = false;
        }
    }
    
}
