using System.Windows.Threading;
namespace Hwp
{
    /// <summary>
    /// FrameManager class
    /// </summary>
    internal sealed class HwpFrameManager : HwpBaseFrameManager<HwpViewerFrame>
    {
    }
}
