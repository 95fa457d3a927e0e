using System;
using System.Collections.Generic;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// The arguments of a view event that carries objects, for example the item widget a context
    /// menu was asked for.
    /// </summary>
    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs()
        {
            this.AddedDatas = new List<object>();
        }

        public List<object> AddedDatas { get; private set; }
    }
}
