/*
 * Runs an engine action for a command and serves as the shared base actor. Run resolves the
 * HwpCommand and lets Init capture its ActionId once. For chatbot command types it runs the action
 * through OnRun, which can fill a parameter set from named string arguments; for all other types
 * it calls the current frame's DoAction. After a successful run it closes the launcher, sends the
 * command's update flags to the frame and may repaint the active view. A static flag shared by all
 * instances reports whether an actor's Run is in progress.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using Hwp.Updater;

namespace Hwp.Actor
{
    internal class HwpActor : IHwpActor
    {
        /// <summary>
        /// Set by the first successful OnInit; after that, ActionId stays fixed for this instance.
        /// </summary>
        protected bool IsInit { get; set; }
        /// <summary>
        /// Stays -1 until Init copies the command's ActionId; the value from the first command
        /// wins.
        /// </summary>
        protected int ActionId { get; set; }

        public HwpActor()
        {
            IsInit = false;
            ActionId = -1;
        }

		/// <summary>
		/// True only when the command came from the toolbar, default key map, ribbon or context
		/// menu, has a command object and is of type Check; Run uses this to tell the frame which
		/// action the user is running.
		/// </summary>
		private bool IsCommandCalledByUser(RunEventArgs args)
		{
			return (args.RunningSourceType == Talretec.Controls.Manager.ActorManager.RunningSourceType.Toolbar
				|| args.RunningSourceType == Talretec.Controls.Manager.ActorManager.RunningSourceType.DefaultKeyMap
				|| args.RunningSourceType == Talretec.Controls.Manager.ActorManager.RunningSourceType.Ribbon
				|| args.RunningSourceType == Talretec.Controls.Manager.ActorManager.RunningSourceType.ContextMenu)
				&& args.Command != null
				&& args.CommandType == Talretec.Controls.CommandType.Check;
		}

        /// <summary>
        /// Static, so it is shared by every HwpActor rather than kept per actor; Run sets it after
        /// Init succeeds and clears it just before returning, so early returns never touch it.
        /// </summary>
        private static bool isActorRunning = false;
        public static bool IsActorRunning
        {
            get { return isActorRunning; }
        }
		#region IActor 멤버

		public virtual bool Run(RunEventArgs args)
		{
            // Only a missing command ends here; a command of another type becomes null through the
            // as-cast below, and Init then returns false.
            if (args.Command == null && !(args.Command is HwpCommand))
                return false;

			HwpCommand hwpCommand = args.Command as HwpCommand;
            
            if (!Init(hwpCommand))
				return false;

            isActorRunning = true;	// Actor를 실행하는 도중에는 isActorRunning flag를 살림

			bool result = true;
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame != null)
            {
            	// Zero means the call was not user-initiated. The frame holds the id only while
            	// the action runs and is reset to 0 right after: a ribbon Check command with
            	// ActionId 120 sets 120, runs, then sets 0.
            	int userActionID = IsCommandCalledByUser(args) ? ((HwpCommand)args.Command).ActionId : 0;
                if (userActionID > 0)
                    hwpFrame.FrameProxy.SetActionIdRunningByUser(userActionID);

            	// Chatbot command types go through OnRun so named arguments in ArgDic can reach
            	// the parameter set; every other type runs the action id directly.
            	if (CommandTypeUtil.IsChatbot(args.CommandType))
            	{
					result = OnRun(args);
				}
				else
				{
	                result = hwpFrame.DoAction(ActionId);
				}
				
				if (userActionID > 0)
					hwpFrame.FrameProxy.SetActionIdRunningByUser(0);
				
				if (result)
                {
					// Unless a subclass keeps it open, the launcher is closed only after a
					// successful run.
					if (!OnIsShowLauncher())
                    {
                        if (HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
                        {
                            HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                        }
                    }

					// The frame is updated unless the flags contain 32; a value equal to
					// UpdateFlag.All is still updated even though it contains 32.
					if (!UpdateFlag.IsContain(hwpCommand.SendingUpdatFlag, 32) ||
						UpdateFlag.IsEqual(hwpCommand.SendingUpdatFlag, UpdateFlag.All))
						hwpFrame.Update(hwpCommand.SendingUpdatFlag);

					// CharPosition을 조정하면서 Wrap되는 경우, SelChange 만으로는 그려지지 않을 수 있다. 이런 경우 해당 뷰를 Update한다.
					if (((args.Command as HwpCommand).ActorFlag & 2) != 0)
						Talretec.Controls.Native.NativeMethods.UpdateWindow(HwpEngineWrapper.HwpEngineSiteCli.GetInstance().GetActiveView().GetWindowHandle());
                }

				// Focus returns to the main view unless ActorFlag bit 1 is set or the command type
				// is Previous or Chatbot, whether or not the action succeeded.
				if (((args.Command as HwpCommand).ActorFlag & 1) == 0 && !CommandTypeUtil.IsPrevious(args.CommandType) && !CommandTypeUtil.IsChatbot(args.CommandType))
					HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.SetFocusMainView();
				
				// 전체화면 모드에서 ribbon or Launch popup을 숨김
				if (hwpFrame.FrameWindow.IsFullScreen)
				{
					hwpFrame.FrameWindow.FramePopup.IsOpen = false;
				}
            }

            isActorRunning = false;

			return result;
		}

		public void Dispose()
		{
		}
		#endregion IActor 멤버

        #region IHwpActor 멤버
        /// <summary>
        /// Returns false for a null command; otherwise it defers to OnInit, which subclasses can
        /// override.
        /// </summary>
        virtual public bool Init(HwpCommand command)
        {
            if (command == null)
                return false;

            return OnInit(command);
        }
        #endregion

        

        /// <summary>
        /// Once IsInit is true, this returns true without reading the new command. The first
        /// command's ActionId is kept: first command 5, then command 7, still leaves 5.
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
        /// Without ArgDic, this just runs ActionId on the current frame. Otherwise it creates the
        /// action and context and builds a set only when the manager reports parameters and a
        /// nonzero set id. It loads defaults into the set, applies the arguments and executes only
        /// if that succeeded; with no set, Execute receives null. The set, action and context are
        /// then disposed.
        /// </summary>
        virtual protected bool OnRun(RunEventArgs args)
        {
            if (args.ArgDic == null)
            {
                var hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                return hwpFrame != null && hwpFrame.DoAction(this.ActionId);
            }

            HwpEngineWrapper.HwpAction action = new HwpEngineWrapper.HwpAction(HwpEngineWrapper.HwpActionManager.GetInstance());
            var actionContext = new HwpEngineWrapper.HwpActionContext(ActionId);

            HwpEngineWrapper.HwpActionManager.GetInstance().CreateAction(action, actionContext);
            bool ret = false;
            if (action != null)
            {
                BriraTor.TalretecParameterSet set = null;
                int setID = 0;

                ret = true;

                if (HwpEngineWrapper.TalretecActionManager.GetInstance().HasParam(ActionId))
                {
                    setID = action.GetSetId();
                }
                if (setID != 0)
                {
                    set = new BriraTor.TalretecParameterSet(setID);
                }

                if (set != null)
                {
                    action.GetDefault(actionContext, set);
                    ret = ArgsToParameterSet(args.ArgDic, action, set, actionContext);
                }

                if (ret)
                {
                    ret = action.Execute(actionContext, set);
                }


                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }

                action.Dispose();
            }

            if (actionContext != null)
            {
                actionContext.Dispose();
            }
			
            return ret;
        }


        /// <summary>
        /// Copies each present STRING-typed argument into the set using the subclass map of name to
        /// (item id, value type). Map {"Text": (10, STRING)} with args {"Text": "abc"} calls
        /// SetString(10, "abc"). A null map returns true without calling OnModifySet.
        /// </summary>
        private bool ArgsToParameterSet(Dictionary<string, string> args, HwpEngineWrapper.HwpAction action, BriraTor.TalretecParameterSet set, HwpEngineWrapper.HwpActionContext actioncontext)
        {
            if (args == null || set == null)
                return false;

            Dictionary<string, KeyValuePair<int, int>> map = OnGetItemMap();
            if (map == null)
                return true;

            Dictionary<string, KeyValuePair<int, int>>.Enumerator itr = map.GetEnumerator();
            while (itr.MoveNext())
            {
                if (args.ContainsKey(itr.Current.Key))
                {
                    if (itr.Current.Value.Value == (int)ValueType.STRING)
                    {
                        set.SetString(itr.Current.Value.Key, args[itr.Current.Key]);
                    }
                }
            }
            return OnModifySet(action, set, actioncontext);
        }

        /// <summary>
        /// Null by default, meaning no argument is mapped into the set.
        /// </summary>
        virtual protected Dictionary<string, KeyValuePair<int, int>> OnGetItemMap()
        {
            return null;
        }

        /// <summary>
        /// Last chance to adjust the filled set; returning false stops OnRun from executing the
        /// action.
        /// </summary>
        virtual protected bool OnModifySet(HwpEngineWrapper.HwpAction action, BriraTor.TalretecParameterSet set, HwpEngineWrapper.HwpActionContext actioncontext)
        {
            return true;
        }

        /// <summary>
        /// False by default, so Run closes the launcher after a successful action.
        /// </summary>
        virtual protected bool OnIsShowLauncher()
        {
            return false;
        }
    }
}
