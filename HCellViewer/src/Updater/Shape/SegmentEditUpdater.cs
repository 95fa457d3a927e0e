/*
 * Declares the updaters for path and point editing commands; most add nothing to HclUpdater. The
 * three point-type updaters share PointCheckBaseUpdater, which asks the current frame's UI helper
 * whether the point type bound to the updater's ActionId is checked.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using HclAppModule;

namespace Hcl.Updater.Shape
{
    class EditSegmentUpdater : HclUpdater
    {
    }

    class InsertPointUpdater : HclUpdater
    {
    }

    class RemovePointUpdater : HclUpdater
    {
    }

    class RemoveSegmentUpdater : HclUpdater
    {
    }

    class OpenPathSegmentUpdater : HclUpdater
    {
    }

    class ClosePathSegmentUpdater : HclUpdater
    {
    }

    class PointCheckBaseUpdater : HclCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
            {
                return false;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();

            if (uiHelper == null)
            {
                return false;
            }

            // With no frame or no UI helper the point is shown unchecked; the subclasses differ
            // only in the ActionId passed here.
            return uiHelper.IsCheckedSegmentEdtPoint(this.ActionId);
        }
    }

    class SoftPointUpdater : PointCheckBaseUpdater
    {
    }

    class LinePointUpdater : PointCheckBaseUpdater
    {
    }

    class EdgePointUpdater : PointCheckBaseUpdater
    {
    }

    class LineSegmentUpdater : HclUpdater
    {
    }

    class CurveSegmentUpdater : HclUpdater
    {
    }

    class EndSegmentEditUpdater : HclUpdater
    {
    }

    class ResetConnectionUpdater : HclUpdater
    {
    }
}
