/*
 * Applies a color chosen from a color button to the document. The current action is created, and
 * the sender's color is turned into a parameter set and executed. On a committed, non-preview run
 * the set is also stored as the global color setting and the color is added to the recent colors.
 * When the sender yields no color, a fallback command named at construction runs instead;
 * subclasses change the color source, its conversion to a set and where it is saved.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using HwpAppModule;
using HwpEngineWrapper;
using HwpDialogModule;
using BriraTor;

namespace Hwp.Actor
{
    /// <summary>
    /// ColorFlipView 를 선택했을 때 실행하는 Actor
    /// </summary>
    internal abstract class HwpColorButtonActor : HwpFrameActor
    {
        #region 멤버
        /// <summary>
        /// Passed to the UI helper so the saved set is stored under this color kind.
        /// </summary>
        protected ParameterType colorParameterType;
        /// <summary>
        /// Name of the command run when no color is available; null or empty disables the fallback.
        /// </summary>
        string emptyCommandName;
        #endregion

        #region 생성자/소멸자
        public HwpColorButtonActor(ParameterType parameterType, string emptyCommandName)
		{
			colorParameterType = parameterType;
			this.emptyCommandName = emptyCommandName;
        }
        #endregion

        #region IActor 멤버
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current == null)
                return false;

            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            var actionContext = new HwpActionContext(ActionId);
            HwpActionManager.GetInstance().CreateAction(action, actionContext);
            if (action == null)
            {
                if (actionContext != null)
                    actionContext.Dispose();
                return false;
            }

            // The action is created before this check, so every exit below disposes both the
            // action and the context.
            ColorInfo colorInfo = OnGetColorInfo(args.Sender);
            if (colorInfo == null)
            {
                action.Dispose();
                actionContext.Dispose();                

                // Returns true only when a fallback name exists and ActorManager runs it
                // successfully.
                if (string.IsNullOrEmpty(emptyCommandName) == false && HwpApp.ActorManager.Run(emptyCommandName))
                    return true;
                else
                    return false;
            }
            TalretecParameterSet set = OnToParameterSet(colorInfo);
            if (set == null)
            {
                action.Dispose();
                actionContext.Dispose();
                return false;
            }

            bool executed = action.Execute(actionContext, set);
            // A null PreviewDatas marks a committed run; previews execute but are neither saved
            // nor added to the recent colors.
            if (executed && args.PreviewDatas == null)
            {
                // The executed set is cloned into a separate set with id 32772 before saving,
                // since set itself is disposed below.
                TalretecParameterSet recentSet = new TalretecParameterSet(32772);
                set.Clone(recentSet);

                OnSaveColorSet(recentSet);
                
                ((OfficeRecentManager)HwpApp.RecentManager).AddColor(HwpApp.PathManager.AppName, colorInfo, 10, null);            
            }

            set.Dispose();
            set = null;
            action.Dispose();
            actionContext.Dispose();
            return executed;
        }

        /// <summary>
        /// Returns null unless the sender is a ColorButton; a null result sends OnRun to the
        /// fallback command.
        /// </summary>
        virtual protected ColorInfo OnGetColorInfo(object sender)
        {
            ColorButton colorFlip = null;
            if (sender is ColorButton)
                colorFlip = sender as ColorButton;
            else
                return null;

            return colorFlip.ColorInfo;
        }

        virtual protected TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            return Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
        }

        /// <summary>
        /// Does nothing when there is no current frame or UI helper.
        /// </summary>
        virtual protected void OnSaveColorSet(TalretecParameterSet set)
        {
            var hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return;
			
            HwpUIHelper uiHelper = hwpFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            uiHelper.SetGlobalParameterSet(set, colorParameterType);
        }
        #endregion
    }
}
