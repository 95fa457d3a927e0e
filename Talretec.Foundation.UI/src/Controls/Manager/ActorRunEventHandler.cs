namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Raised by ActorManager after an actor has run.
    /// </summary>
    public delegate void ActorRunEventHandler(object sender, RunEventArgs e);
}
