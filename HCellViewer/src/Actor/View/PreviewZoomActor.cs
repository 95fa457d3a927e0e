/*
 * Declares thirteen preview zoom actors with no members of their own. All their behaviour comes
 * from HclPreviewFrameActor, and the classes differ only by type.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;


namespace Hcl.Actor.View
{
    class PreviewZoomDecActor : HclPreviewFrameActor
    {
    }

    class PreviewZoomIncActor : HclPreviewFrameActor
    {
    }

    class PreviewZoomPage4Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoomPage3Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoomPage2Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoomPage1Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom100Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom125Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom150Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom200Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom250Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom300Actor : HclPreviewFrameActor
    {
    }
    class PreviewZoom400Actor : HclPreviewFrameActor
    {
    }
}
