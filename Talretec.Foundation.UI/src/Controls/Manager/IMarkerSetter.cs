namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Gives an actor the marker (the app's handle on a document and its selection) it works on
    /// before it runs.
    /// </summary>
    public interface IMarkerSetter
    {
        bool SetMarker(IActor actor, RunEventArgs args);
    }
}
