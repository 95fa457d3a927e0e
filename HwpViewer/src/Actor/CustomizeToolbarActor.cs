/*
 * Looks up the command registered as "UserConfigDlg", runs it through the control engine's actor
 * manager and returns that run's result.
 */
using BriraTor;
using Talretec.Controls;

namespace Hwp.Actor
{
	class CustomizeToolbarActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			Command sCommand = HwpApp.Instance.FrameEngine.CommandManager.GetCommand("UserConfigDlg");

			return HwpApp.ControlEngine.ActorManager.Run(sCommand, null);
		}
	}
}
