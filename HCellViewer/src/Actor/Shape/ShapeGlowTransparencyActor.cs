/*
 * Sends the edited glow transparency as a fraction, dividing by 100 so 40 is sent as 0.4f with the
 * percent type. Before each run it marks the glow effect zone modified when a frame window exists
 * and a macro is being recorded.
 */
using System;
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class ShapeGlowTransparencyActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(SetId);

            param_set.SetFloat(ParameterId.WidgetGlowTransparency,
                ParameterType.PCT, Convert.ToSingle(value / 100.0));

            return param_set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            FrameWindow frameWindow = HclDlgApp.FrameManager.CurrentFrame;
            if (frameWindow != null && HclApp.Instance.Current.DocProxy.IsMacroRecord())
            {
                // The flag is set before base.OnRun, so it stays set whatever that run returns.
                frameWindow.WorkspaceManager.GlowEffectZoneModified = true;
            }

            return base.OnRun(args);
        }
    }
}
