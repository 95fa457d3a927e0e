using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Office.UI.Manager
{
    /// <summary>
    /// Gives each actor the ActorManager creates the marker it works on (the app's handle on a
    /// document and its selection) before the actor runs: the marker the run was given as its
    /// sender, else the app's default marker (that of the current frame). An app derives one
    /// for its marker and actor types and sets it as ActorManager.MarkerSetter.
    /// </summary>
    public abstract class MarkerSetter : IMarkerSetter
    {
        /// <summary>
        /// Sets the marker of the actor created for the run; false when there is no marker or
        /// the actor takes none.
        /// </summary>
        public bool SetMarker(IActor actor, RunEventArgs args)
        {
            if (actor == null)
            {
                return false;
            }

            object marker = (args != null && IsMarker(args.Sender)) ? args.Sender : GetMarker();
            if (marker == null)
            {
                return false;
            }
            return OnSetMarker(actor, marker);
        }

        /// <summary>
        /// Whether the object is one of the app's markers.
        /// </summary>
        protected abstract bool IsMarker(object obj);

        /// <summary>
        /// The app's default marker; null when there is none (no frame).
        /// </summary>
        protected abstract object GetMarker();

        /// <summary>
        /// Hands the marker to the actor; false when the actor takes no marker.
        /// </summary>
        protected abstract bool OnSetMarker(IActor actor, object marker);
    }
}
