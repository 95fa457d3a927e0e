/*
 * Sends the edited glow size as an unscaled float. Before each run, if a frame window exists and
 * the document is recording a macro, it marks the workspace's glow effect zone as modified.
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
    class ShapeGlowSizeActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(SetId);

            param_set.SetFloat(ParameterId.WidgetGlowSize,
                ParameterType.FL, Convert.ToSingle(value));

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
