using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecWorkspaceItem : ITalretecView
    {
        event EventHandler Initialized;

        /// <summary>
        /// TalretecWorkspaceItemBase forwards this event to OnUpdated on every update.
        /// </summary>
        event EventHandler Updated;
    }
}
