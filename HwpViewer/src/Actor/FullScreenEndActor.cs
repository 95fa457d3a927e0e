/*
 * Delegates to the "CancelFullScreen" command through the actor manager and returns whatever that
 * run reports.
 */
using BriraTor;
using Talretec.Controls;

namespace Hwp.Actor
{
	class FullScreenEndActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			Command sCommand = HwpApp.Instance.FrameEngine.CommandManager.GetCommand("CancelFullScreen");

			return HwpApp.ControlEngine.ActorManager.Run(sCommand, null);
		}
	}
}
