/*
 * Supplies widget updaters for the defined-name dialogs and button. UseDefinedNameButtonUpdater is
 * the one override: it returns false without a current frame and otherwise returns the frame's
 * IsEnabledAction(53785). The five dialog updaters add nothing to HclUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;

namespace Hcl.Updater.Math
{
    internal class DefineDefinedNameDlgUpdater : HclUpdater
    {
    }

    internal class ManageDefinedNameDlgUpdater : HclUpdater
    {
    }

    internal class ApplyDefinedNameDlgUpdater : HclUpdater
    {
    }

    internal class UseDefinedNameButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(53785);
        }
    }

    internal class PasteDefinedNameDlgUpdater : HclUpdater
    {
    }

    internal class CreateDefinedNameFromSelectionDlgUpdater : HclUpdater
    {
    }
}
