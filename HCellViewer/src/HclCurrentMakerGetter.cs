/*
 * Returns the marker of the current HclApp document through its frame proxy, or null when nothing
 * is current.
 */
using HclAppModule;
using Talretec.Controls;

namespace Hcl
{
    public class HclCurrentMakerGetter : ICurrentMakerGetter
    {
        public HclMarker GetCurrentMarker()
        {
            if (HclApp.Instance.Current != null)
                return HclApp.Instance.Current.FrameProxy.GetMarker();
            return null;
        }
    }
}
