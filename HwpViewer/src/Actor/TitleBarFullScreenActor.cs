/*
 * Delegates to the "FullScreenKey" command through the actor manager and returns whatever that run
 * reports.
 */
using BriraTor;
using Talretec.Controls;

namespace Hwp.Actor
{
	class TitleBarFullScreenActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			Command sCommand = HwpApp.Instance.FrameEngine.CommandManager.GetCommand("FullScreenKey");

			return HwpApp.ControlEngine.ActorManager.Run(sCommand, null);
		}
	}
}
