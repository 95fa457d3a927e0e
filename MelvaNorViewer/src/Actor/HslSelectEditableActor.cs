using BriraTor;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Actor
{
	/// <summary>
	/// Base for list and combo commands: the selected item of the sender becomes a parameter set
	/// for the command's action.
	/// </summary>
	internal abstract class HslSelectEditableActor : HslFrameActor
	{
		protected HslAppModule.ParameterType ParameterType
		{
			get;
			set;
		}

		/// <summary>
		/// A sender that is no selectable list, a group the actor does not handle (-1) or no
		/// selection gives false. An action id of -1 runs nothing and still counts as done.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
			{
				return false;
			}

			ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
			if (sender == null)
			{
				return false;
			}

			int groupIndex = OnGetGroupIndex(sender.Id);
			if (groupIndex == -1)
			{
				return false;
			}

			int itemIndex = sender.SelectedIndex;
			if (itemIndex == -1)
			{
				return false;
			}

			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);
			int actionId = OnGetActionId(groupIndex, itemIndex);
			if (actionId != -1)
			{
				if (set == null)
				{
					frame.ExecuteAction(actionId);
				}
				else
				{
					frame.ExecuteSetAction(actionId, set);
					set.Dispose();
				}
			}

			return true;
		}

		protected virtual int OnGetGroupIndex(string id)
		{
			return 0;
		}

		protected virtual TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null || frame.GetUIHelper() == null)
			{
				return null;
			}

			return frame.GetUIHelper().GetParameterSet(ParameterType, groupIndex, itemIndex);
		}

		protected virtual int OnGetActionId(int groupIndex, int itemIndex)
		{
			return ActionId;
		}
	}
}
