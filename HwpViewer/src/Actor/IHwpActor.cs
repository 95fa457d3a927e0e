using Talretec.Controls;

namespace Hwp.Actor
{
    /// <summary>
    /// An actor that takes its engine action id from the HwpCommand it runs for.
    /// </summary>
    internal interface IHwpActor : IActor
    {
        bool Init(HwpCommand command);
    }
}
