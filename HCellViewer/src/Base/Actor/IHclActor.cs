using HclAppModule;

namespace Hcl.Actor
{
    /// <summary>
    /// An actor that works on one document, given to it as its marker before it runs.
    /// </summary>
    public interface IHclActor
    {
        HclMarker Marker { get; set; }
    }
}
