/*
 * Sets the page-direction check marks and the enabled state of the print-preview commands. The two
 * direction updaters each read the current frame's page direction through its DocProxy and compare
 * it with one fixed value, so at most one of them reads checked at any time. With no current
 * frame, both read unchecked. The remaining classes override nothing, so their state is whatever
 * HclPreviewActionUpdater decides.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

using HclEngine;
using HclAppModule;

using Toggle = System.Windows.Controls.Primitives.ToggleButton;
using GDIPlus = System.Drawing;

namespace Hcl.Updater.View
{
    /// <summary>
    /// Checked when the page direction is 1, portrait.
    /// </summary>
    class PageDirectionVertUpdater : HclCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HclFrame frame = HclApp.Instance.Current;

            // Without a current frame there is no document to ask, so the command shows unchecked.
            if (frame == null)
            {
                return false;
            }

            // DocProxy is used without a null check, so this relies on every current frame having
            // one.
            return frame.DocProxy.GetPageDirection() == 1; // 세로
        }
    }

    /// <summary>
    /// Checked when the page direction is 2, landscape; any other value leaves both direction
    /// commands unchecked.
    /// </summary>
    class PageDirectionHorizUpdater : HclCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
            {
                return false;
            }

            // This does the same lookup as the vertical updater but compares with 2, so a
            // direction of 1 makes this return false while the vertical one returns true.
            return frame.DocProxy.GetPageDirection() == 2; // 가로
        }
    }

    /// <summary>
    /// These preview updaters add nothing of their own; enabled state comes entirely from
    /// HclPreviewActionUpdater, so they act only while print preview is active.
    /// </summary>
    class PreviewPageSetupDlgUpdater : HclPreviewActionUpdater
    {
    }

    /// <summary>
    /// Page stepping in preview follows only the base updater's enabled rule.
    /// </summary>
    class PreviewPrevPageUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewNextPageUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewPageDirectionVertUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewPageDirectionHorizUpdater : HclPreviewActionUpdater
    {
    }

    class PrintOptionRowColHeaderUpdater : HclPreviewActionUpdater
    {
    }

    class PrintOptionGridUpdater : HclPreviewActionUpdater
    {
    }

    class FitNumIntoCellUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewMarginBorderUpdater : HclPreviewActionUpdater
    {
    }

    class OnePageUpdater : HclPreviewActionUpdater
    {
    }

    class MirrorPageUpdater : HclPreviewActionUpdater
    {
    }

    class SelectMultiplePagesUpdater : HclPreviewActionUpdater
    {
    }

    /// <summary>
    /// The zoom list, like the fixed zoom buttons below, takes its state from the base class alone.
    /// </summary>
    class ZoomListUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewWidthComboUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewHeightComboUpdater : HclPreviewActionUpdater
    {
    }

    class PreviewRatioUpdater : HclPreviewActionUpdater
    {
    }

    /// <summary>
    /// The Page4 to Page1 updaters are separate types with identical behaviour.
    /// </summary>
    class PreviewZoomPage4Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoomPage3Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoomPage2Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoomPage1Updater : HclPreviewActionUpdater
    {
    }

    /// <summary>
    /// Each percentage zoom updater, from 100 through 400, is likewise an empty subclass.
    /// </summary>
    class PreviewZoom100Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoom125Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoom150Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoom200Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoom250Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoom300Updater : HclPreviewActionUpdater
    {
    }

    class PreviewZoom400Updater : HclPreviewActionUpdater
    {
    }
}
