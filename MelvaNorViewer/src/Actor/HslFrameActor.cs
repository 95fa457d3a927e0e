/*
 * Runs UI-side commands that bypass the GetDefault, Modify and Execute pipeline. HslFrameActor.Run
 * checks DRM, records the command's ActionId and ParameterSetId on first use, checks that the
 * command is enabled, and hands control to OnRun. On success it may return focus to the main view,
 * closes the launcher unless OnIsShowLauncher keeps it open, and queues a view update. The
 * subclasses supply OnRun: switching launcher body panels, showing or toggling a workspace item,
 * and executing a color action taken from a ColorButton or ColorPicker. For the color actions, the
 * parameter set is also saved as a global property and recorded as a recent color.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hsl.Define;
using System.Windows;
using Talretec.Foundation.Interface;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hsl.Actor
{
	internal class HslFrameActor : IActor, IDisposable
	{
		protected bool IsInit
		{
			get;
			set;
		}

		protected int ActionId
		{
			get;
			set;
		}

		protected int SetId
		{
			get;
			set;
		}

		public HslFrameActor()
		{
			IsInit = false;
			ActionId = -1;
			SetId = -1;
		}

		/// <summary>
		/// Checks the command (DRM, init, enabled) and calls OnRun. After a successful run the
		/// launcher closes unless the actor keeps it, and the views are refreshed.
		/// </summary>
		public bool Run(RunEventArgs args)
		{
			HslCommand command = args.Command as HslCommand;
			if (command == null)
			{
				return false;
			}
			if (!command.IsDRMCheckExecute(GetDRMActionID()))
			{
				return false;
			}
			if (!Init(command) || !IsEnabled(command))
			{
				return false;
			}
			bool result = OnRun(args);
			if (result)
			{
				// Focus is not moved back to the main view when the sender is a Spin.
				if (command.IsFocusToMain && !(args.Sender is Spin) && HslApp.Instance.Current != null)
				{
					HslApp.Instance.Current.FrameProxy.SetFocusMainView();
				}
				// The launcher closes after any successful run unless the subclass returns true
				// from OnIsShowLauncher; the base returns false.
				if (!OnIsShowLauncher() && HslApp.ControlEngine.FrameSite.CurrentFrame != null && HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
				{
					HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
				}
				OnUpdate();
				HslApp.UpdaterManager.Update(1024, OnGetUpdatePriority(), false);
			}
			return result;
		}

		/// <summary>
		/// The class holds no disposable state, so Dispose has nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		private bool IsEnabled(HslCommand command)
		{
			if (command != null)
			{
				return OnIsEnabled(command);
			}
			return true;
		}

		private bool Init(HslCommand command)
		{
			if (command == null)
			{
				return false;
			}
			return OnInit(command);
		}

		protected virtual bool OnInit(HslCommand command)
		{
			if (command == null)
			{
				return false;
			}
			// Only the first command seen sets ActionId and SetId; later runs reuse them even if a
			// different command is passed.
			if (IsInit)
			{
				return true;
			}
			ActionId = command.ActionId;
			SetId = command.ParameterSetId;
			IsInit = true;
			return true;
		}

		protected virtual bool OnRun(RunEventArgs args)
		{
			return false;
		}

		protected virtual bool OnIsShowLauncher()
		{
			return false;
		}

		protected virtual bool OnIsEnabled(HslCommand command)
		{
			if (command != null)
			{
				return command.IsEnabled;
			}
			return true;
		}

		protected virtual void OnUpdate()
		{
		}

		protected virtual FrameWindow.UpdatePriority OnGetUpdatePriority()
		{
			return FrameWindow.UpdatePriority.Loaded;
		}

		protected virtual int GetDRMActionID()
		{
			return -1;
		}

		private ColorButton FindColorButton(ColorPicker picker)
		{
			if (picker == null)
			{
				return null;
			}
			for (ITalretecView iTalretecView = picker.Parent; iTalretecView != null; iTalretecView = iTalretecView.Parent)
			{
				if (iTalretecView is ColorButton)
				{
					return iTalretecView as ColorButton;
				}
			}
			return null;
		}
	}
	internal abstract class HslLauncherActor : HslFrameActor
	{
		public abstract Talretec.Controls.LauncherBodyType GetBodyType();

		protected override bool OnRun(RunEventArgs args)
		{
			// Without a launcher there is no panel to switch, so the run fails and Run skips the
			// refresh and focus steps.
			if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher == null)
			{
				return false;
			}
			Talretec.Controls.LauncherBodyType bodyType = GetBodyType();
			// When a widget triggered the command, the launcher category named after that widget's
			// command gets focus before the panel changes.
			if (args.Sender is Widget)
			{
				HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.CategoryFocus(((Widget)args.Sender).CommandRef.Name);
			}
			// An existing panel for this body type is reused; the switch that follows only runs
			// when the launcher does not yet hold one.
			if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.ContainBodyPanel(bodyType))
			{
				HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType);
				return true;
			}
			switch (bodyType)
			{
			// Charge builds no panel here. When IsTrialDaysOver or the second expiry check is
			// true, the launcher is set to None; otherwise nothing changes, yet OnRun still
			// reports success.
			case Talretec.Controls.LauncherBodyType.Charge:
				if (HslApp.Instance.Current.IsTrialDaysOver() || HslApp.Instance.Current.IsNetfficeExpired())
				{
					HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(Talretec.Controls.LauncherBodyType.None);
				}
				break;
			case Talretec.Controls.LauncherBodyType.ViewAllApps:
				// ViewAllApps gets a newly built panel. Other body types with no existing panel
				// change nothing and still return true.
				HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(Talretec.Controls.LauncherBodyType.ViewAllApps, new ViewAllAppsPanel(HslApp.ControlEngine));
				break;
			}
			return true;
		}
	}

	internal abstract class HslWorkspaceViewActor : HslFrameActor
	{
		protected string WorkspaceId
		{
			get;
			set;
		}

		protected override bool OnRun(RunEventArgs args)
		{
			HslFrame current = HslApp.Instance.Current;
			if (current == null)
			{
				return false;
			}
			FrameWindow frameWindow = current.FrameWindow;
			if (frameWindow == null || frameWindow.WorkspaceManager == null)
			{
				return false;
			}
			// WorkspaceId is left to subclasses; an id the workspace manager cannot find makes the
			// run fail.
			WorkspaceItem workspaceItem = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
			if (workspaceItem == null)
			{
				return false;
			}
			OnVisibleWorkSpaceItem(workspaceItem);
			OnSelectTab(workspaceItem);
			// Update is posted at Background priority, so it runs after work the dispatcher holds
			// at higher priorities, such as layout and rendering of the visibility change, rather
			// than inside this call.
			System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)delegate
			{
				workspaceItem.Update();
			}, System.Windows.Threading.DispatcherPriority.Background);
			return true;
		}

		protected virtual void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
		{
			if (workspaceitem != null)
			{
				workspaceitem.VisibilityStatus = AttrType.Visibility.Show;
			}
		}

		protected virtual void OnSelectTab(WorkspaceItem workspaceitem)
		{
		}
	}

	internal abstract class HslWorkspaceToggleActor : HslWorkspaceViewActor
	{
		protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
		{
			if (workspaceitem != null)
			{
				// Hide becomes Show; Show and any other status become Hide.
				workspaceitem.VisibilityStatus = ((workspaceitem.VisibilityStatus == AttrType.Visibility.Hide) ? AttrType.Visibility.Show : AttrType.Visibility.Hide);
			}
		}
	}

	internal abstract class HslColorButtonActor : HslFrameActor
	{
		/// <summary>
		/// Key under which the last applied color set is stored in the application properties.
		/// </summary>
		protected Hsl.Define.HslDef.HslFrameProperty globalColorKey;

		private string emptyCommandName;

		public HslColorButtonActor(Hsl.Define.HslDef.HslFrameProperty globalColorKey, string emptyCommandName)
		{
			this.globalColorKey = globalColorKey;
			this.emptyCommandName = emptyCommandName;
		}

		protected override bool OnRun(RunEventArgs args)
		{
			HslFrame current = HslApp.Instance.Current;
			if (current == null)
			{
				return false;
			}
			// ActionId comes from the command recorded by OnInit on the first run.
			BriraTor.TalretecAction talretecAction = current.CreateAction(ActionId);
			if (talretecAction == null)
			{
				return false;
			}
			ColorInfo colorInfo = OnGetColorInfo(args.Sender);
			if (colorInfo == null)
			{
				talretecAction.Dispose();
				if (!string.IsNullOrEmpty(emptyCommandName))
				{
					return HslApp.ActorManager.Run(emptyCommandName);
				}
				return false;
			}
			BriraTor.TalretecParameterSet talretecParameterSet = OnToParameterSet(colorInfo);
			if (talretecParameterSet == null)
			{
				talretecAction.Dispose();
				return false;
			}
			bool executed = talretecAction.Execute(talretecParameterSet);
			// A non-null PreviewDatas skips both the saved property and the recent-colors entry,
			// so a preview run changes no saved state here.
			if (executed && args.PreviewDatas == null)
			{
				// The clone is built in a new set of SetId before talretecParameterSet is disposed
				// below, so the saved property outlives it.
				BriraTor.TalretecParameterSet talretecParameterSet2 = new BriraTor.TalretecParameterSet(SetId);
				talretecParameterSet.Clone(talretecParameterSet2);
				OnSaveColorSet(talretecParameterSet2);
				HslApp.RecentManager.AddColor(HslApp.PathManager.AppName, colorInfo);
			}
			// The source set and the action are disposed here whether or not Execute succeeded.
			talretecParameterSet.Dispose();
			talretecAction.Dispose();
			return executed;
		}

		protected virtual ColorInfo OnGetColorInfo(object sender)
		{
			ColorButton colorButton = null;
			// Only a ColorButton sender yields a color; any other sender returns null and leads to
			// the empty-command path in OnRun.
			if (sender is ColorButton)
			{
				colorButton = (sender as ColorButton);
			}
			if (colorButton == null)
			{
				return null;
			}
			return colorButton.ColorInfo;
		}

		protected virtual BriraTor.TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
		{
			return Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
		}

		protected virtual void OnSaveColorSet(BriraTor.TalretecParameterSet set)
		{
			HslApp.Instance.AppProperty.SetProperty(globalColorKey, set);
		}
	}

	internal abstract class HslColorPickerActor : HslColorButtonActor
	{
		public HslColorPickerActor(Hsl.Define.HslDef.HslFrameProperty globalColorKey)
			: base(globalColorKey, "")
		{
		}

		/// <summary>
		/// Reads the picker's current color; a sender that is not a picker, or a picker with no
		/// current color, returns null.
		/// </summary>
		protected override ColorInfo OnGetColorInfo(object sender)
		{
			ColorPicker colorPicker = sender as ColorPicker;
			if (colorPicker == null || colorPicker.CurrentColor == null)
			{
				return null;
			}
			return colorPicker.CurrentColor;
		}
	}
}
