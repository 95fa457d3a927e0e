/*
 * Supplies widget updaters for calculation commands. Only CalcTypeButtonUpdater overrides
 * anything: it reports enabled only when a current frame exists and that frame enables action
 * 54042. The others inherit all behaviour from HclUpdater or HclCheckableUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;

namespace Hcl.Updater.Math
{
    internal class CalcFormulaDlgUpdater : HclUpdater
    {
    }

    internal class CalcTypeButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(54042);
        }
    }

    internal class CalcTypeAutoUpdater : HclCheckableUpdater
    {
    }

    internal class CalcTypeManualUpdater : HclCheckableUpdater
    {
    }

    internal class CalcImmediatelyUpdater : HclUpdater
    {
    }

    internal class CalcAllUpdater : HclUpdater
    {
    }
}
