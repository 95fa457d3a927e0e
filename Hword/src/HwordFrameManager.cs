/*
 * Specializes the shared base frame manager for HwordViewerFrame windows, adding nothing.
 */
namespace Hword
{
    sealed class HwordFrameManager : HwordBaseFrameManager<HwordViewerFrame>
    {
    }
}
