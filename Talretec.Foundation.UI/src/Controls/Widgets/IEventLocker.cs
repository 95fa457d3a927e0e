namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A native control whose change events are muted while IsEventLock is set.
    /// </summary>
    public interface IEventLocker
    {
        bool IsEventLock { get; set; }
    }
}
