using System;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The printer chosen in a printer list: its name and state. Setting a different state raises
    /// StatusChanged.
    /// </summary>
    public sealed class PrinterItem
    {
        private PrinterStatusFlag status;

        public string Name { get; internal set; }

        public PrinterStatusFlag Status
        {
            get { return status; }
            set
            {
                if (status == value)
                {
                    return;
                }
                status = value;
                if (StatusChanged != null)
                {
                    StatusChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler StatusChanged;
    }
}
