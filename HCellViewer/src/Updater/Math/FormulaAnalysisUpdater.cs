/*
 * Supplies widget updaters for formula analysis commands. FormulaAnalysisButtonUpdater alone
 * decides its own enabled state: it returns false when HclApp has no current frame and otherwise
 * gives the frame's answer for action 53828. The trace and error updaters inherit HclUpdater
 * unchanged, and ViewEquationUpdater inherits HclCheckableUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;

namespace Hcl.Updater.Math
{
    internal class FormulaAnalysisButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(53828);
        }
    }

    internal class TracePrecedentsUpdater : HclUpdater
    {
    }

    internal class TraceDependentsUpdater : HclUpdater
    {
    }

    internal class RemoveAllTraceLinesUpdater : HclUpdater
    {
    }

    internal class RemoveCurrentTraceLineUpdater : HclUpdater
    {
    }

    internal class RemovePrecedentsTraceLineUpdater : HclUpdater
    {
    }

    internal class RemoveDependentsTraceLineUpdater : HclUpdater
    {
    }

    internal class ViewEquationUpdater : HclCheckableUpdater
    {
    }

    internal class TraceErrorUpdater : HclUpdater
    {
    }
}
