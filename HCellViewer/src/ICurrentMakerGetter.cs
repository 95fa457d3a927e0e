using HclAppModule;

namespace Hcl
{
    /// <summary>
    /// Gives the dialog layer the marker of the app's current document.
    /// </summary>
    public interface ICurrentMakerGetter
    {
        HclMarker GetCurrentMarker();
    }
}
