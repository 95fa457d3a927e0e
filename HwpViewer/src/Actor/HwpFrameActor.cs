/*
 * Base actor for frame-level commands. Run resolves the HwpCommand, initializes ActionId once and
 * closes the launcher unless a subclass keeps it. It then calls OnRun, which subclasses override
 * to do the work. After a successful run it sends the update flags to the whole frame or, for flag
 * 1024, to the sender view's parent; it then restores focus and closes the full-screen popup.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hwp.Updater;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpFrameActor : IHwpActor
    {
        protected bool IsInit { get; set; }
        protected int ActionId { get; set; }
		

		#region IActor 멤버

		public virtual bool Run(RunEventArgs args)
		{
			if (args.Command == null && !(args.Command is HwpCommand))
				return false;
			
			HwpCommand hwpCommand = args.Command as HwpCommand;
			if (!Init(hwpCommand))
				return false;

			// Unlike HwpActor, the launcher is closed before OnRun, whatever its result.
			if (!OnIsShowLauncher())
            {
                if (HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
                {
                    HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                }
            }
			
			bool result = OnRun(args);

			HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			if (hwpFrame != null)
			{
				if (result)
				{
					// Flags with neither 32 nor 1024, or exactly UpdateFlag.All, update the whole
					// frame; flags with 1024 update only the sender's parent view; flags with 32
					// but not 1024 trigger no update.
					if ((!UpdateFlag.IsContain(hwpCommand.SendingUpdatFlag, 32)
					     && !UpdateFlag.IsContain(hwpCommand.SendingUpdatFlag, 1024)) ||
						UpdateFlag.IsEqual(hwpCommand.SendingUpdatFlag, UpdateFlag.All))
					{
						hwpFrame.Update(hwpCommand.SendingUpdatFlag, OnGetUpdatePriority()); //ex. CCUpdateFlag.Page, CCUpdateFlag.WindowAndPage
					}
					else if (UpdateFlag.IsContain(hwpCommand.SendingUpdatFlag, 1024))
					{
						//AttachedInputArea는 ChangePoint로 Layout 시점이 바뀌기 때문에(Page를 바꾸기 때문) preview상태로 가져가선 안되고 ribbon의 lifecyclemanager에 의해 
						//실행한것은 아니지만 sub actor를 실행한 actor의 sender를 가져와서 부모 트리(View중 Page, Window)에 update영역을 보낸다.
						View window = args.Sender as View;
						// Skipped when the sender is not a View or has no parent.
						if (window != null && window.Parent != null)
							window.Parent.Update(hwpCommand.SendingUpdatFlag);
					}
				}

				// Unless ActorFlag bit 1 is set or the command type is Previous, focus returns to
				// the main view even after a failed run.
				if (((args.Command as HwpCommand).ActorFlag & 1) == 0 && !CommandTypeUtil.IsPrevious(args.CommandType))
					HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.SetFocusMainView();
				
				// 전체화면 모드에서 ribbon or Launch popup을 숨김
				if (hwpFrame.FrameWindow.IsFullScreen)
				{
					hwpFrame.FrameWindow.FramePopup.IsOpen = false;
				}
			}
			
			return result;
		}

		public void Dispose()
		{
		}

		#endregion IActor 멤버

        #region IHwpActor 멤버
        virtual public bool Init(HwpCommand command)
        {
            if (command == null)
                return false;

            return OnInit(command);
        }
        #endregion

        #region OnXXX 휹쨦
        /// <summary>
        /// Runs once per instance: the first command's ActionId is kept, and later commands do not
        /// change it.
        /// </summary>
        virtual protected bool OnInit(HwpCommand command)
        {
            if (command == null)
                return false;

            if (IsInit)
                return true;

            ActionId = command.ActionId;
            IsInit = true;

            return true;
        }

        /// <summary>
        /// The default does nothing and reports failure, so subclasses must override it.
        /// </summary>
        virtual protected bool OnRun(RunEventArgs args)
        {
            return false;
        }

		virtual protected bool OnIsShowLauncher()
		{
			return false;
		}

		/// <summary>
		/// Loaded priority by default for the frame update after a successful run.
		/// </summary>
		virtual protected FrameWindow.UpdatePriority OnGetUpdatePriority()
		{
			return FrameWindow.UpdatePriority.Loaded;
		}
        #endregion
    }
}
