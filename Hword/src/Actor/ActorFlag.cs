namespace Hword.Actor
{
    /// <summary>
    /// What an actor leaves out after it runs a command: the view update, the focus on the view,
    /// or both. Compared as whole values, not as bits.
    /// </summary>
    public enum ActorFlag
    {
        None = 0,
        ProhibitSetFocus = 0x00000001,
        ProhibitUpdate = 0x00000002,
        ProhibitUpdateAndFocus = ProhibitSetFocus | ProhibitUpdate,
        ProhibitUpdateActiveTab = 0x00000004,
        Default = 0x00000008,
    }
}
