/*
 * Three actors that show the IDC_TRANSLATE workspace only when the Netffice server is reachable.
 * The sheet and selection actors then queue a background dispatcher call that sets the translate
 * type on the current frame and runs TranslateWSStart. The language actor only shows the
 * workspace.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;
using System.Windows.Threading;

namespace Hcl.Actor.Tool
{
	class TranslateSheetActor : HclWorkspaceViewActor
	{
		public TranslateSheetActor()
		{
			this.WorkspaceId = "IDC_TRANSLATE";
		}

		protected override bool OnRun(RunEventArgs args)
		{
			// Editing is ended and any object selection cleared before the web check, so both
			// happen even when that check then fails.
			if (DocProxy.IsEditingMode())
				DocProxy.EndEditMode(true, false, false);

			if (DocProxy.IsObjectSelected((int)ObjId.Any, false))
				DocProxy.SetSelection(0, 0, 0, 0);

			if (false == NetfficeUtil.CheckEnableWeb())
				return false;

			// The base result is ignored; the method returns true once the work is queued.
			base.OnRun(args);

			// At Background priority the delegate runs after higher-priority work already on the
			// frame's dispatcher. If no frame is current by then, it does nothing.
			HclApp.ControlEngine.FrameSite.CurrentFrame.Dispatcher.BeginInvoke(new Action(delegate ()
			{
				HclFrame frame = HclApp.Instance.Current;
				if (null == frame)
					return;

				frame.FrameProxy.GetTranslateManager().OnTranslateType(4);
				HclApp.ControlEngine.ActorManager.Run("TranslateWSStart");
			}), DispatcherPriority.Background);

			return true;
		}
	}
	class TranslateSelectionActor : HclWorkspaceViewActor
	{
		public TranslateSelectionActor()
		{
			this.WorkspaceId = "IDC_TRANSLATE";
		}

		protected override bool OnRun(RunEventArgs args)
		{
			if (false == NetfficeUtil.CheckEnableWeb())
				return false;

			base.OnRun(args);

			HclApp.ControlEngine.FrameSite.CurrentFrame.Dispatcher.BeginInvoke(new Action(delegate ()
			{
				HclFrame frame = HclApp.Instance.Current;
				if (null == frame)
					return;

				// Same sequence as the sheet actor, but with translate type 3 instead of 4, and
				// without ending edit mode or clearing the selection.
				frame.FrameProxy.GetTranslateManager().OnTranslateType(3);
				HclApp.ControlEngine.ActorManager.Run("TranslateWSStart");
			}), DispatcherPriority.Background);

			return true;
		}
	}
	class SelectTranslationLanguageActor : HclWorkspaceViewActor
	{
		public SelectTranslationLanguageActor()
		{
			this.WorkspaceId = "IDC_TRANSLATE";
		}

		protected override bool OnRun(RunEventArgs args)
		{
			if (false == NetfficeUtil.CheckEnableWeb())
				return false;
			
			base.OnRun(args);

			return true;
		}
	}
}
