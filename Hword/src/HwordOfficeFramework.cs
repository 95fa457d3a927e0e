/*
 * Adapts the shared office framework to this app in three ways. It turns engine image keys into
 * resource file paths that follow the current skin. It routes command names sent from outside onto
 * engine commands that run on the UI dispatcher. It turns numeric action ids into commands whose
 * actors are created, initialized and then asked for defaults, changes or execution. InitImageMap
 * fills the key map and can be called again to rebuild it for a new skin, and GetPathName reads
 * that map. Run hands its command to the app's actor manager, while GetDefault, Modify and Execute
 * each build and initialize their own actor before calling it.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Hword.Actor;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Hword
{
    public class HwordOfficeFramework : OfficeFramework
    {
        /// <summary>
        /// This maps names sent from outside, such as the assistant, to engine command names. Only
        /// "InsertText" is renamed; any name not in this map falls through to the special cases in
        /// ExecuteCommand.
        /// </summary>
        private static readonly Dictionary<string, string> CommandMap = new Dictionary<string, string>
        {
            { "New", "New" },
            { "NetfficeOpen", "NetfficeOpen" },
            { "NetfficeSave", "NetfficeSave" },
            { "NetfficeSaveAs", "NetfficeSaveAs" },
            { "UserFeedbackDlg", "UserFeedbackDlg" },
            { "Save", "Save" },
            { "LogInNetffice", "LogInNetffice" },
            { "SmartSearchPen","SmartSearchPen" },
            { "StartSmartSearchPen", "StartSmartSearchPen" },
            { "InsertText", "InsertSmartSearchedText" },
            { "CancelSearchPen", "CancelSearchPen" },
        };

        /// <summary>
        /// Maps engine resource keys to paths relative to the resource directory. It stays empty
        /// until InitImageMap runs.
        /// </summary>
        System.Collections.Generic.Dictionary<string, string> imageMap;

        public HwordOfficeFramework()
        {
            imageMap = new System.Collections.Generic.Dictionary<string, string>();
        }

        public void InitImageMap()
        {
            // Cleared first because Add throws on a duplicate key, and this is called again on
            // every skin change.
            imageMap.Clear();
            // skinPath is a folder suffix inserted after "Common\ruler". For example, under the
            // dark skin the bar tab image becomes "Common\ruler\DarkTheme\ruler_bar_tab.png", and
            // under any other skin it is "Common\ruler\ruler_bar_tab.png".
            string skinPath = "";
            // Only the skin named "DarkTheme" uses its own ruler image folder; every other skin
            // shares the default ruler images.
            if (HwordApp.PathManager.SkinName == "DarkTheme")
            {
                skinPath = @"\DarkTheme";
            }
            else
            {
                skinPath = @"";
            }
            // Every ruler key below takes the same prefix and suffix. Because Add throws on a
            // repeated key, a new entry must not reuse a key already listed in this method.
            imageMap.Add("IDR_Engine_RulerBarTab", @"Common\ruler" + skinPath + @"\ruler_bar_tab.png");
            imageMap.Add("IDR_Engine_RulerCenterTab", @"Common\ruler" + skinPath + @"\ruler_center_tab.png");
            imageMap.Add("IDR_Engine_RulerDecimalTab", @"Common\ruler" + skinPath + @"\ruler_decimal_tab.png");
            imageMap.Add("IDR_Engine_RulerFirstLineIndent", @"Common\ruler" + skinPath + @"\ruler_first_line_indent.png");
            imageMap.Add("IDR_Engine_RulerHanging", @"Common\ruler" + skinPath + @"\ruler_Hanging.png");
            imageMap.Add("IDR_Engine_RulerRightIndent", @"Common\ruler" + skinPath + @"\ruler_right_indent.png");
            imageMap.Add("IDR_Engine_RulerLeftIndent", @"Common\ruler" + skinPath + @"\ruler_left_indent.png");
            imageMap.Add("IDR_Engine_RulerLeftResizeColumn", @"Common\ruler" + skinPath + @"\ruler_left_resize_colum.png");
            imageMap.Add("IDR_Engine_RulerFirstLine", @"Common\ruler" + skinPath + @"\ruler_first_line.png");
            imageMap.Add("IDR_Engine_RulerRightTab", @"Common\ruler" + skinPath + @"\ruler_right_tab.png");
            imageMap.Add("IDR_Engine_RulerMoveColumn", @"Common\ruler" + skinPath + @"\ruler_move_column.png");
            imageMap.Add("IDR_Engine_RulerRightResizeColumn", @"Common\ruler" + skinPath + @"\ruler_right_resize_column.png");
            imageMap.Add("IDR_Engine_RulerLeftTab", @"Common\ruler" + skinPath + @"\ruler_left_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveLeftTab", @"Common\ruler" + skinPath + @"\ruler_inactive_left_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveRightTab", @"Common\ruler" + skinPath + @"\ruler_inactive_right_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveDecimalTab", @"Common\ruler" + skinPath + @"\ruler_inactive_decimal_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveCenterTab", @"Common\ruler" + skinPath + @"\ruler_inactive_center_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveBarTab", @"Common\ruler" + skinPath + @"\ruler_inactive_bar_tab.png");
            imageMap.Add("IDR_Engine_RulerParaStartIndent", @"Common\ruler" + skinPath + @"\ruler_para_start_indent_w.png");
            imageMap.Add("IDR_Engine_RulerInactiveParaStartIndent", @"Common\ruler" + skinPath + @"\ruler_inactive_para_start_indent_w.png");
            imageMap.Add("IDR_Engine_RulerParaEndIndent", @"Common\ruler" + skinPath + @"\ruler_para_end_indent_w.png");
            imageMap.Add("IDR_Engine_RulerInactiveParaEndIndent", @"Common\ruler" + skinPath + @"\ruler_inactive_para_end_indent_w.png");
            imageMap.Add("IDR_Engine_RulerParaEndLimitIndent", @"Common\ruler" + skinPath + @"\ruler_para_limit_indent_w.png");
            imageMap.Add("IDR_Engine_RulerParaStartLimitIndent", @"Common\ruler" + skinPath + @"\ruler_gutter_indent.png");
            // Knob, table, effect and scroll images are shared by all themes and take no skin
            // suffix.
            imageMap.Add("IDR_Engine_AdjustKnob", @"Common\EditorImage\AdjustKnob.png");
            imageMap.Add("IDR_Engine_EdgeKnob", @"Common\EditorImage\EdgeKnob.png");
            imageMap.Add("IDR_Engine_EdgeKnob_line", @"Common\EditorImage\EdgeKnob_line.png");
            imageMap.Add("IDR_Engine_LineKnob", @"Common\EditorImage\LineKnob.png");
            imageMap.Add("IDR_Engine_RotationKnob", @"Common\EditorImage\RotationKnob.png");
            imageMap.Add("IDR_Engine_ScaleKnob", @"Common\EditorImage\ScaleKnob.png");
            imageMap.Add("IDR_Engine_TableSelectIcon", @"Hword\Engine\TableSelectIcon.png");
            imageMap.Add("IDB_Engine_ImageEffect", @"Common\UIImage\ImageEffect.png");
            imageMap.Add("IDB_Engine_PictureNeon", @"Common\UIImage\picture_neon.png");

            // The auto-scroll entries name .bmp files while the rest name .png; the map passes
            // each file name through unchanged.
            imageMap.Add("IDB_CELL_SELECT", @"Common\EditorImage\SelectedCellKnob.png");
            imageMap.Add("IDB_CELL_SELECT_STRICT", @"Common\EditorImage\ConnectionSiteKnob.png");
            imageMap.Add("IDB_AUTO_SCROLL_ALL", @"Common\Scroll\scroll-a.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_VER", @"Common\Scroll\scroll-v.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_HOR", @"Common\Scroll\scroll-h.bmp");
        }
        public override string GetPathName(string key)
        {
            // This empty string is also the result for every key until InitImageMap has filled the
            // map.
            string path = "";
            string customPath;
            if (imageMap.TryGetValue(key, out customPath))
            {
                // The stored paths are relative, e.g. "Common\EditorImage\LineKnob.png" is
                // appended to ResourceDir. An unknown key yields an empty string, not null.
                path = $@"{HwordApp.PathManager.ResourceDir}{customPath}";
            }
            return path;
        }

        /// <summary>
        /// Names found in CommandMap run an engine command later with parsed arguments.
        /// "GetNetfficeFileId" fetches the active viewer's server file id and feeds it back into
        /// this method. Names starting with "TalretecChatBot_" go to the chat bot handler. Any
        /// other name is ignored without an error.
        /// </summary>
        public override void ExecuteCommand(string commandName, string commandArgs = null)
        {
            // The lookup is case-sensitive because the dictionary uses the default comparer. For
            // example, "insertText" misses the map, matches neither special case below, and does
            // nothing.
            if (CommandMap.ContainsKey(commandName))
            {
                // The mapped name is resolved through the frame site. If the site has no such
                // command, the call ends silently.
                Command command = Engine.FrameSite.GetCommand(CommandMap[commandName]);
                if (command != null)
                {
                    Dictionary<string, string> map = null;
                    // Non-empty argument text is parsed into key-value pairs by CreateDicByText,
                    // which defines the accepted format.
                    if (string.IsNullOrEmpty(commandArgs) == false)
                    {
                        // Empty or null arguments leave the map null rather than an empty
                        // dictionary.
                        map = Talretec.Office.Dlg.ChatBotUtil.CreateDicByText(commandArgs);
                    }
                    // The run is tagged as a chat command, whereas OnCommandExecute tags its runs
                    // as toolbar commands.
                    RunEventArgs args = new RunEventArgs(Engine, command, map, CommandType.CHATCOMMAND);

                    // The command runs later on the UI dispatcher, so this returns before the
                    // command finishes and errors do not reach the caller.
                    Application.Current.Dispatcher.BeginInvoke(new System.Action(delegate { Engine.ActorManager.Run(args); }), DispatcherPriority.Normal, null);
                }
            }
            else
            {
                if (commandName == "GetNetfficeFileId")
                {
                    // ActiveFrame is not itself checked for null, so this needs a viewer frame to
                    // be open.
                    if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy == null)
                    {
                        return;
                    }

                    // Whatever id comes back, including null or an empty string, is forwarded
                    // unchanged as the argument text.
                    string strFileId = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.GetServerFileId();

                    // The file id is sent back through the "TalretecChatBot_" path, which hands it to
                    // the assistant.
                    ExecuteCommand("TalretecChatBot_GetNetfficeFileId", strFileId);
                }
                else if (commandName.StartsWith("TalretecChatBot_") == true)
                {
                    // The full prefixed name and the raw argument text go to the handler; nothing
                    // is parsed here.
                    Talretec.Office.Dlg.ChatBotWS.ChatBotCommand(this.Engine, commandName, commandArgs);
                }
            }
        }
        /// <summary>
        /// action 실행
        /// </summary>
        public override bool Run(int actionId, nint? marker)
        {
            // The numeric id is resolved through the command manager. An unknown id, or a command
            // that is not a HwordCommand, gives false.
            HwordCommand command = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (command == null)
            {
                return false;
            }

            // Unlike GetDefault, Modify and Execute, this does not create or initialize an actor
            // here; the command and marker go straight to the app's actor manager.
            return HwordApp.ActorManager.Run(command, marker);
        }

        /// <summary>
        /// Fills engineSet with the actor's default parameters. engineSet is passed by ref, so the
        /// actor can assign a new set. False means no command, no actor, a failed Init, or the
        /// actor's own failure.
        /// </summary>
        public override bool GetDefault(int actionId, ref TalretecParameterSet engineSet, nint? marker)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (command == null)
            {
                return false;
            }

            // Each call creates a fresh actor, and it must pass Init before it can be used.
            IHwordActor actor = HwordApp.ControlEngine.ActorManager.Create(command, marker) as IHwordActor;
            if (actor == null)
            {
                return false;
            }

            if (!actor.Init(command))
            {
                return false;
            }

            return actor.GetDefault(ref engineSet);
        }

        /// <summary>
        /// Follows the same create-then-Init sequence as GetDefault. The int result comes from the
        /// actor's Modify, and every failure before that point returns 0.
        /// </summary>
        public override int Modify(int actionId, ref TalretecParameterSet engineSet, nint? marker)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (command == null)
            {
                // Zero is the failure result for Modify.
                return 0;
            }

            IHwordActor actor = HwordApp.ControlEngine.ActorManager.Create(command, marker) as IHwordActor;
            if (actor == null)
            {
                return 0;
            }

            if (!actor.Init(command))
            {
                return 0;
            }

            return actor.Modify(ref engineSet);
        }

        /// <summary>
        /// Follows the same sequence again, but engineSet is passed by value here, so the actor can
        /// read and change the set it is given yet cannot swap in another one.
        /// </summary>
        public override bool Execute(int actionId, TalretecParameterSet engineSet, nint? marker)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (command == null)
            {
                return false;
            }

            IHwordActor actor = HwordApp.ControlEngine.ActorManager.Create(command, marker) as IHwordActor;
            if (actor == null)
            {
                return false;
            }

            if (!actor.Init(command))
            {
                return false;
            }
            return actor.Execute(engineSet);
        }

        /// <summary>
        /// Looks the command up by name instead of by action id. It builds its run arguments with
        /// the control engine rather than this framework's Engine.
        /// </summary>
        public bool OnCommandExecute(string commandName)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand(commandName) as HwordCommand;
            if (command == null)
            {
                return false;
            }

            // The actor only needs to be an IActor here, not an IHwordActor, since nothing beyond
            // Run is called on it.
            IActor actor = HwordApp.ControlEngine.ActorManager.Create(command, null);
            if (actor == null)
            {
                return false;
            }
            // The actor is not initialized here, unlike Execute, and the run is tagged as a
            // toolbar command.
            RunEventArgs e = new RunEventArgs(HwordApp.ControlEngine, command, CommandType.ToolBar, null);
            return actor.Run(e);
        }
    }
}
