/*
 * Relays a chat-bot insert request to an existing command chosen by the Position argument: TextBox
 * selects InsertHorizTextBox and Memo selects InsertMemo. A fresh actor is created for that
 * command, run with the same argument dictionary and command type, and then disposed. Any other
 * Position reports InsertText_01, and a failed run reports InsertText_00. With no Position key
 * nothing runs, and false is returned without a report.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

using Hcl;

using BriraTor;
using AlbeNia;


namespace Hcl.Actor.Insert
{
	internal class InsertSmartSearchedTextActor : HclActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool runResult = false;

			if (args.ArgDic == null)
				return runResult;

			HclCommand command = null;

			string position = null;
			if (args.ArgDic.TryGetValue("Position", out position))
			{
				switch (position)
				{
					case "TextBox":
						command = HclApp.CommandManager.GetCommand("InsertHorizTextBox") as HclCommand;
						break;

					case "Memo":
						command = HclApp.CommandManager.GetCommand("InsertMemo") as HclCommand;
						break;
					default:
						HclApp.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "InsertText_01");
						return runResult;
				}
			}

			if (command != null)
			{
				IActor actor = HclApp.ActorManager.Create(command, args.Sender);
				if (actor != null)
				{
					RunEventArgs newRunArg = new RunEventArgs(HclDlgApp.ControlEngine, command, args.ArgDic, args.CommandType);
					if (newRunArg != null)
					{
						runResult = actor.Run(newRunArg);
						if (runResult == false)
						{
							// 명령 실패
							HclDlgApp.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "InsertText_00");
						}

					}
					actor.Dispose();
				}
			}

			return runResult;
		}
	}
}
