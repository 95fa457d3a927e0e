/*
 * Configures the application's command table and answers the frame's questions about it.
 * InitCommands uses Set to look up each named command in HwordApp.CommandManager and overwrite its
 * action id, parameter set, dialog name, update flag and actor flags; names that are not
 * registered are skipped without error. InitDelayCommands then ORs the engine's per-action flags
 * into every command with a positive action id. It must therefore run after InitCommands, whose
 * assignments would otherwise erase those bits. CheckExecute and CheckEnable forward to the engine
 * proxy, and UpdateTimeCheck times one pass over all updaters.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Hword.Actor;

namespace Hword
{
    public sealed class HwordCommandManager : IAppCommandManager, IAppDRMManager
    {
        #region IAppCommandManager 멤버
        /// <summary>
        /// Each line passes, in order, the action id, parameter set id, dialog name, update flag,
        /// actor flag, actor flags and extended actor flags. Every call passes 0 for the actor
        /// flags, so once this method finishes, ActorFlags holds only what InitActorFlag later ORs
        /// in.
        /// </summary>
        public void InitCommands()
        {
            // OpenButton and OpenDlg share action 53506, so GetCommand(53506) returns whichever of
            // the two the command dictionary yields first.
            Set("OpenButton", 53506, 0, null, -1, ActorFlag.None, 0, 536872164);
            Set("OpenDlg", 53506, 0, null, -1, ActorFlag.None, 0, 536872164);
            Set("CloseDocument", 53519, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("DocInfoDlg", 53511, 63, "DocInfoDlg_Hword", -1, ActorFlag.None, 0, 536871044);
            Set("Exit", 53520, 0, null, -1, ActorFlag.None, 0, 536871140);
            Set("FindDlg", 53769, 9, "FindDlg_Hword", -1, ActorFlag.None, 0, 536871076);
            Set("GotoDlg", 53778, 0, "GotoDlg", -1, ActorFlag.None, 0, 536871076);
            Set("FindCommandNext", 53800, 0, null, -1, ActorFlag.None, 0, 0);
            // With action id -1, Homepage reaches the engine by name in CheckExecute, while
            // CheckEnable still passes -1 as the id.
            Set("Homepage", -1, 0, null, -1, ActorFlag.None, 0, 536871044);
            Set("AboutDlg", 53522, 0, "AboutDlg", -1, ActorFlag.None, 0, 536871044);
            Set("PrintDlg", 53515, 3, "PrintDlg_HWord", -1, ActorFlag.None, 0, 536871076);
            // Action id 0 is not positive, so InitActorFlag skips RecentFileList and CheckExecute
            // looks it up by name.
            Set("RecentFileList", 0, 0, null, -1, ActorFlag.None, 0, 536872160);
            Set("ZoomList", 54099, 0, null, 128, ActorFlag.None, 0, 536871076);
            Set("ZoomDec", 54022, 0, null, 128, ActorFlag.ProhibitUpdate, 0, 536871076);
            Set("ZoomInc", 54023, 0, null, 128, ActorFlag.ProhibitUpdate, 0, 536871076);
            Set("ZoomDlg", 54018, 41, "ZoomDlg_Hword", 128, ActorFlag.None, 0, 536871076);
            Set("SBPanePageInfo", 36872, 0, null, 1179924, ActorFlag.ProhibitUpdate, 0, 536871044);
            Set("SBPaneWordCount", 36889, 0, null, 656128, ActorFlag.ProhibitUpdate, 0, 536871044);
            Set("NavigateDocumentBegin", 32780, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateDocumentEnd", 32781, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateDown", 32771, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateLeft", 32768, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateLineBegin", 32774, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateLineEnd", 32775, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateNextColumn", 32792, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateNextPage", 32783, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateNextParaBegin", 32779, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateNextWord", 32773, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateNextWordIncludeBreak", 32786, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateParaBegin", 32787, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateParaEnd", 32788, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigatePrevColumn", 32791, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigatePrevPage", 32782, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigatePrevPrarBegin", 32778, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigatePrevWord", 32772, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigatePrevWordIncludeBreak", 32785, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateRight", 32770, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelDocumentBegin", 32828, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelDocumentEnd", 32829, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelDown", 32819, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelLeft", 32816, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelLineBegin", 32822, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelLineEnd", 32823, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelNextPage", 32831, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelNextParaBegin", 32827, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelNextWord", 32821, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelPrevPage", 32830, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelPrevPrarBegin", 32826, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelPrevWord", 32820, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelRight", 32818, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelUp", 32817, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelViewDown", 32825, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateSelViewUp", 32824, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateUp", 32769, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateViewBegin", 32789, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateViewDown", 32777, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateViewEnd", 32790, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("NavigateViewUp", 32776, 0, null, -1, ActorFlag.ProhibitUpdateAndFocus, 0, 536871040);
            Set("Cancel", 53782, 0, null, -1, ActorFlag.None, 0, 0);
            Set("Zoom100", 54019, 0, null, 128, ActorFlag.ProhibitUpdate, 0, 536871076);
            Set("ZoomFit", 54020, 0, null, 128, ActorFlag.ProhibitUpdate, 0, 536871076);
            Set("ZoomWidth", 54021, 0, null, 128, ActorFlag.ProhibitUpdate, 0, 536871076);
            Set("StatusBarCapslockCtx", -1, 0, null, -1, ActorFlag.ProhibitSetFocus, 0, 536871040);
            Set("FileOpenRecent", 53507, 0, null, -1, ActorFlag.None, 0, 536872000);
            Set("MovePageFirst", 41472, 0, null, -1, ActorFlag.None, 0, 536871044);
            Set("MovePageUp", 41473, 0, null, -1, ActorFlag.None, 0, 536871044);
            Set("MovePageDown", 41474, 0, null, -1, ActorFlag.None, 0, 536871044);
            Set("MovePageLast", 41475, 0, null, -1, ActorFlag.None, 0, 536871044);
            Set("ArrangeWindowsCascade", 23348, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("ArrangeWindowsHoriz", 23346, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("ArrangeWindowsVert", 23347, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("ArrangeWindowsIcon", 23349, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("WindowList", -1, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("DramezaShop", -1, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("OpenToEditMode", -1, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("DeleteNonFile", -1, 0, null, -1, ActorFlag.None, 0, 536872100);
            Set("SelectAll", 53768, 0, null, -1, ActorFlag.None, 0, 536871044);
            Set("UserSkinDlg", -1, 0, null, -1, ActorFlag.None, 0, 536871108);
            // The view toggles run in a read-only document but, like SelectAll and the page moves,
            // not with the licence expired; the grid is the engine's action, the other toggles are
            // the frame's.
            foreach (string toggle in new[] { "HorizRuler", "VertRuler", "HorizScrollBar", "VertScrollBar", "ToggleStatusBar",
                "SplitScreenHoriz", "SplitScreenVert", "SplitScreenAll", "SplitScreenNone",
                "PreviewPrintOption", "PreviewComment", "PreviewDrawingObject", "PreviewPictureObject", "PreviewTextMarkerColor" })
                Set(toggle, -1, 0, null, -1, ActorFlag.None, 0, 536871044);
            // ToggleGrid is set after the loop with its own action id, so unlike the other toggles
            // it is checked by id and receives engine flags in InitActorFlag.
            Set("ToggleGrid", 54024, 0, null, -1, ActorFlag.None, 0, 536871044);
        }

        /// <summary>
        /// This is kept apart from InitCommands so that it runs once all action ids are set;
        /// calling it earlier would OR engine flags into commands that Set then resets.
        /// </summary>
        public void InitDelayCommands()
        {
            InitActorFlag();
        }

        /// <summary>
        /// Finds a command by a linear scan over the shared command table, returning the first
        /// match, or null when the table is null or nothing matches. Many commands share -1, so
        /// searching for -1 gives any one of them.
        /// </summary>
        public Command GetCommand(int actionId)
        {
            var commands = HwordApp.CommandManager.Commands;

            if (commands != null)
            {
                // The foreach casts each value to HwordCommand, so any other command type in the
                // table would throw InvalidCastException here.
                foreach (HwordCommand command in commands.Values)
                {
                    if (command.ActionId == actionId)
                        return command;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false for null or non-Hword commands; otherwise the engine proxy decides.
        /// Commands with a positive action id are checked by id and those with 0 or -1 by name,
        /// e.g. Exit checks 53520 while WindowList checks "WindowList".
        /// </summary>
        public bool CheckExecute(Command command, FrameWindow currentFrame)
        {
            if (command == null)
                return false;

            HwordCommand hwordCommand = command as HwordCommand;

            if (hwordCommand == null)
                return false;

            if (hwordCommand.ActionId > 0)
                return HwordApp.Instance.EngineProxy.CheckActionExecute(hwordCommand.ActionId);
            else
                return HwordApp.Instance.EngineProxy.CheckActionExecute(hwordCommand.Name);
        }

        /// <summary>
        /// Unlike CheckExecute, this also returns false when there is no current frame, and it
        /// always asks the engine by action id, even when the id is -1 or 0.
        /// </summary>
        public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
        {
            if (command == null || currentFrame == null)
                return false;

            HwordCommand hwordCommand = command as HwordCommand;

            if (hwordCommand == null)
                return false;

            return HwordApp.Instance.EngineProxy.CheckActionEnable(hwordCommand.ActionId);
        }
        #endregion

        #region IAppDRMManager 멤버
        /// <summary>
        /// Allows insertion for any file name, null included, without consulting the engine.
        /// </summary>
        public bool CheckInsertEnabled(string filename)
        {
            return true;
        }
        #endregion

        #region static methods
        /// <summary>
        /// Overwrites every configurable field of an already registered command, so the last Set
        /// for a name wins. The lookup goes through HwordApp.CommandManager by name; if it yields
        /// null or a command that is not an HwordCommand, nothing happens, so a misspelt name fails
        /// silently.
        /// </summary>
        private static void Set(string commandName, int actionId = -1, int parameterSetId = 0,
                               string dlgName = null, int updateFlag = -1, ActorFlag actorFlag = ActorFlag.None,
                               uint actorFlags = 0, uint actorFlagsEx = 0)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand(commandName) as HwordCommand;
            if (command != null)
            {
                command.ActionId = actionId;
                command.ParameterSetId = parameterSetId;
                command.DlgName = dlgName;
                command.UpdateFlag = updateFlag;
                command.ActorFlag = actorFlag;
                command.ActorFlags = actorFlags;
                command.ActorFlagsEx = actorFlagsEx;
            }
        }

        /// <summary>
        /// ORs the engine's two flag words for each positive action id into the command. Bits are
        /// only ever added, so a second call with unchanged engine flags changes nothing, and only
        /// Set can clear them.
        /// </summary>
        public static void InitActorFlag()
        {
            foreach (Command command in HwordApp.CommandManager.Commands.Values)
            {
                HwordCommand hwordCommand = command as HwordCommand;
                if (hwordCommand != null && hwordCommand.ActionId > 0)
                {
                    uint ui;
                    uint uiEx;
                    HwordApp.ActionManager.GetActionFlag(hwordCommand.ActionId, out ui, out uiEx);
                    hwordCommand.ActorFlags |= ui;
                    hwordCommand.ActorFlagsEx |= uiEx;
                }
            }
        }

        /// <summary>
        /// Builds the updater for every command by appending "Updater" to its name, e.g. ZoomInc
        /// becomes ZoomIncUpdater. It runs IsEnabled once on each updater that is an HwordUpdater
        /// and reports how many ran and the elapsed time.
        /// </summary>
        public static void UpdateTimeCheck()
        {
            // DateTime ticks are 100-nanosecond units, so an elapsed value of 10000 means one
            // millisecond.
            long nTime = System.DateTime.Now.Ticks;
            int itemCount = 0;
            foreach (Command comm in HwordApp.CommandManager.Commands.Values)
            {
                IUpdater updater = HwordApp.UpdaterManager.UpdaterFactory.Create(comm.Name + "Updater");
                if (updater != null)
                {
                    var hwUpdater = updater as Hword.Updater.HwordUpdater;
                    if (hwUpdater != null)
                    {
                        hwUpdater.IsEnabled(comm as HwordCommand);
                        itemCount++;
                    }
                }
            }
            // Shows the count of updaters run and the elapsed ticks on two lines; the message box
            // blocks until the user closes it.
            System.Windows.MessageBox.Show(itemCount.ToString() + "개 Updater IsEnable실행" + "\n" + (System.DateTime.Now.Ticks - nTime).ToString() +"소요");
        }
        #endregion
    }
}
