/*
 * Gives command-issuing controls an enabled flag, an event-lock flag, a free bind tag and two
 * commanding events.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecCommanding
    {
        object BindTag { get; set; }

        bool IsEnabled { get; set; }

        bool IsEventLock { get; set; }

        event EventHandler Commanding;

        event EventHandler BindCommanding;
    }
}
