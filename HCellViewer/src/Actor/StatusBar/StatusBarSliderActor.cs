/*
 * Applies the status-bar slider position through action 53716. The action's defaults are loaded
 * into set 1081, item 16388 is set to 9, item 16385 gets the slider value cast to int, and the set
 * is executed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hcl;
using HclAppModule;

using BriraTor;

namespace Hcl.Actor.StatusBar
{
    internal class StatusBarSliderActor : HclFrameActor
    {
		protected override bool OnRun(RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return false;

            Slider sender = args.Sender as Slider;
            if (sender == null)
                return false;

			TalretecAction action = frame.CreateAction(53716);

			TalretecParameterSet set = new TalretecParameterSet(1081);
			action.GetDefault(set);
			set.SetUInt(16388, 6, 9);
			set.SetUInt(16385, 9, (int)sender.Value);

			// Set and action are disposed only after execution, and the execution result is what
			// the run returns.
			bool runResult = action.Execute(set);

			set.Dispose();
			set = null;
			
			action.Dispose();
			action = null;

			return runResult;
		}
    }
}
