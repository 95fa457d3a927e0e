/*
 * Event arguments carrying one RecentFileData value, which can be replaced after construction.
 */
using System;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Native
{
    public sealed class RecentFileDataEventArgs: EventArgs
    {
        public RecentFileData Data { get; set; }

        public RecentFileDataEventArgs(RecentFileData data)
        {
            this.Data = data;
        }
    }

}
