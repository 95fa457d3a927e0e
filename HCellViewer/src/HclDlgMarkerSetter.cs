using HclAppModule;
using Talretec.Controls;
using Talretec.Office.UI.Manager;

namespace Hcl
{
    /// <summary>
    /// Hands each Hcl actor the document marker it works on: the marker the run was sent with,
    /// else the default marker (the app's current document).
    /// </summary>
    public class HclDlgMarkerSetter : MarkerSetter
    {
        protected override bool IsMarker(object obj)
        {
            return obj is HclMarker;
        }

        protected override object GetMarker()
        {
            return GetDefaultMarker();
        }

        /// <summary>
        /// Actors that take no marker (framework actors) are left alone.
        /// </summary>
        protected override bool OnSetMarker(IActor actor, object marker)
        {
            Hcl.Actor.IHclActor hclActor = actor as Hcl.Actor.IHclActor;
            if (hclActor == null)
            {
                return false;
            }

            hclActor.Marker = marker as HclMarker;
            return true;
        }

        /// <summary>
        /// The dialog layer's current marker; the app overrides it with its current frame's.
        /// </summary>
        protected virtual HclMarker GetDefaultMarker()
        {
            return HclDlgApp.CurrentMarker;
        }
    }
}
