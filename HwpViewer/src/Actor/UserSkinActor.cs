/*
 * Looks up the command registered as "UserSkinDlg", runs it through the actor manager and returns
 * that run's result.
 */
using BriraTor;
using Talretec.Controls;

namespace Hwp.Actor
{
	class UserSkinActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			Command sCommand = HwpApp.Instance.FrameEngine.CommandManager.GetCommand("UserSkinDlg");

			return HwpApp.ControlEngine.ActorManager.Run(sCommand, null);
		}
	}
}
