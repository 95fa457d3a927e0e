/*
 * Binds the frame's named commands, which live in HwpApp.CommandManager, to HWP engine action ids
 * and update flags, and passes permission questions to HwpDRMManagerCli.Instance. InitCommands
 * runs first with a short list. InitDelayCommands runs later with the long list. Each ends with
 * SetFromTable, which lets a command-table actionId attribute replace the id, and the read set
 * keeps each command's table entry to one read across both passes. Set only updates commands
 * already registered under the given name. The static helpers and GetCommand map between ids,
 * names, captions and images by scanning the command collection linearly.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using HwpEngineWrapper;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;

namespace Hwp
{
    /// <summary>
    /// HWP 커맨드 관리자
    /// </summary>
    internal sealed class HwpCommandManager : IAppCommandManager,
                                       IAppDRMManager
    {
        /// <summary>
        /// The only instance state is the read set. Every command object must already be registered
        /// in HwpApp.CommandManager before InitCommands runs, because Set only updates existing
        /// commands and never creates them.
        /// </summary>
        public HwpCommandManager() { }

        /// <summary>
        /// The commands whose table entry SetFromTable has read, so the delayed pass reads only the
        /// commands added since.
        /// </summary>
        private readonly HashSet<Command> read = new HashSet<Command>();

        #region IFrameCommandManager 멤버

        /// <summary>
        /// 커맨드를 미리 만들어서 등록합니다.
        /// </summary>
        public void InitCommands()
        {
            // Arguments are name, SubStringKey, ActionId, ActorFlag, sending update flag and
            // checking update flag. For example, ParaLeft below ends with ActionId 34193,
            // ActorFlag 0, SendingUpdatFlag 32 and UpdateFlag -1.
            Set("Copy", "HWPAID_EDIT_COPY", 33937, 0, -1, -1);
            Set("FindDlg", "HWPAID_EDIT_FIND", 33792, 1, -1, -1);
            Set("OpenDlg", "HWPAID_FILE_OPEN", 53280, 1, -1, -1);
            Set("ParaLeft", "HWPAID_PARA_SHAPE_ALIGN_LEFT", 34193, 0, 32, -1);
            Set("ParaRight", "HWPAID_PARA_SHAPE_ALIGN_RIGHT", 34195, 0, 32, -1);
            Set("PrintDlg", "HWPAID_FILE_PRINT", 33024, 0, -1, -1);

            // Some of these share an action id with another name: StatusBarFitPage and ZoomFit
            // both use 34562, and StatusBarSlider and ZoomDlg both use 34560. Id-based lookups
            // return whichever of the pair Commands.Values yields first.
            Set("StatusBarCharacterInfo", "HWPAID_INDICATOR_CHARACTERINFO", 54805, 0, -1, -1);
            Set("StatusBarCharUnit", "HWPAID_INDICATOR_CHARUNIT", 54796, 0, -1, -1);
            Set("StatusBarColumnNo", "HWPAID_INDICATOR_COLUMNNO", 54794, 0, -1, -1);
            Set("StatusBarControlInfo", "HWPAID_INDICATOR_CONTROLINFO", 54800, 0, -1, -1);
            Set("StatusBarFitPage", "HWPAID_VIEW_ZOOM_FIT_PAGE", 34562, 0, 32, -1);
            Set("StatusBarFitWidth", "HWPAID_VIEW_ZOOM_FIT_WIDTH", 34563, 0, 32, -1);
            Set("StatusBarLayout", "HWPAID_VIEW_OPTION_PAPER", 34580, 0, 32, -1);
            Set("StatusBarLineInfo", "HWPAID_INDICATOR_LINEINFO", 54795, 0, -1, -1);
            Set("StatusBarOver", "HWPAID_INDICATOR_OVER", 54797, 0, -1, -1);
            Set("StatusBarPageInfo", "HWPAID_INDICATOR_PAGEINFO", 54793, 0, -1, -1);
            Set("StatusBarSlider", "HWPAID_VIEW_ZOOM", 34560, 0, 4, -1);
            Set("StatusBarViewType", "HWPAID_INDICATOR_VIEWTYPE", 54792, 0, -1, -1);
            // With an int second argument this resolves to the overload without a key, so
            // SubStringKey becomes "". With ActionId -1, CheckExecute asks the DRM by name unless
            // the table pass supplies an id.
            Set("StatusBarZoomDec", -1, 0, 36, -1);
            Set("StatusBarZoomInc", -1, 0, 36, -1);
            Set("ZoomDec", "HWPAID_FRAME_VIEW_ZOOM_RIBON_SHRINK", 53632, 0, 36, -1);
            Set("ZoomDlg", "HWPAID_VIEW_ZOOM", 34560, 0, 4, -1);
            Set("ZoomInc", "HWPAID_FRAME_VIEW_ZOOM_RIBON_MAGNIFY", 53633, 0, 36, -1);
            Set("FindReplaceDlg", "HWPAID_EDIT_REPLACE", 33808, 1, -1, -1);
            // This takes the keyless overload, so SelectAll gets an action id but an empty
            // SubStringKey.
            Set("SelectAll", 33968, 0, 32, -1);
            Set("ZoomFit", "HWPAID_VIEW_ZOOM_FIT_PAGE", 34562, 0, 32, -1);
            Set("ZoomWidth", "HWPAID_VIEW_ZOOM_FIT_WIDTH", 34563, 0, 32, -1);

            // Consecutive ids 54544 to 54547 run from the first page to the last page.
            Set("GotoFirstPage", "HWPAID_GOTO_FIRST_PAGE", 54544, 0, -1, -1);
            Set("GotoPrevPage", "HWPAID_GOTO_PREV_PAGE", 54545, 0, -1, -1);
            Set("GotoNextPage", "HWPAID_GOTO_NEXT_PAGE", 54546, 0, -1, -1);
            Set("GotoLastPage", "HWPAID_GOTO_LAST_PAGE", 54547, 0, -1, -1);

            // This runs after the Set calls above, so a table actionId attribute replaces the id
            // just set for any command read in this pass. It also marks every command registered
            // at this point as read, so InitDelayCommands' table pass skips them.
            SetFromTable();
        }

        /// <summary>
        /// 기본 커맨드 초기화.
        /// 이 함수는 slow하다.
        /// 따라서 idle시에 필요한 커맨드들을 초기화 한다.
        /// </summary>
        public void InitDelayCommands()
        {
            // Extra Command
            Set("OpenToEditMode", "HWPAID_EXE_HWP", 54527, 0, -1, -1);
            // Set overwrites every field of a command, so a name that both lists set keeps the
            // values of the call made last.
            Set("DocInfoDlg", "HWPAID_FILE_SUMMARY", 32848, 0, -1, -1);
            Set("FilePasswordDlg", "HWPAID_FILE_PASSWORD", 32880, 0, -1, -1);
            Set("FilePasswordChangeDlg", "HWPAID_FILE_PASSWORD_CHANGE", 32967, 0, -1, -1);
            Set("RPasswordAskDlg", "HWPAID_FILE_RW_PASSWORD_ASK", 32947, 0, -1, -1);
            Set("RWPasswordDlg", "HWPAID_FILE_RW_PASSWORD_NEW", 32948, 0, -1, -1);

            // Move Commands
            Set("MoveLeft", "HWPAID_MOVE_LEFT", 33784, 1, 32, -1);
            Set("MoveRight", "HWPAID_MOVE_RIGHT", 33785, 1, 32, -1);
            Set("MoveUp", "HWPAID_MOVE_UP", 33786, 1, 32, -1);
            Set("MoveDown", "HWPAID_MOVE_DOWN", 33787, 1, 32, -1);
            Set("MoveSelLeft", "HWPAID_MOVE_SEL_LEFT", 33788, 1, 32, -1);
            Set("MoveSelRight", "HWPAID_MOVE_SEL_RIGHT", 33789, 1, 32, -1);
            Set("MoveSelUp", "HWPAID_MOVE_SEL_UP", 33790, 1, 32, -1);
            Set("MoveSelDown", "HWPAID_MOVE_SEL_DOWN", 33791, 1, 32, -1);

            Set("MovePrevChar", "HWPAID_MOVE_PREV_CHAR", 33664, 1, 32, -1);
            Set("MoveNextChar", "HWPAID_MOVE_NEXT_CHAR", 33665, 1, 32, -1);
            Set("MovePrevPos", "HWPAID_MOVE_PREV_POS", 33666, 1, 32, -1);
            Set("MoveNextPos", "HWPAID_MOVE_NEXT_POS", 33667, 1, 32, -1);
            Set("MovePrevPosEx", "HWPAID_MOVE_PREV_POS_EX", 33668, 1, 32, -1);
            Set("MoveNextPosEx", "HWPAID_MOVE_NEXT_POS_EX", 33669, 1, 32, -1);
            Set("MovePrevWord", "HWPAID_MOVE_PREV_WORD", 33670, 1, 32, -1);
            Set("MoveNextWord", "HWPAID_MOVE_NEXT_WORD", 33671, 1, 32, -1);
            Set("MovePrevWordExceptBreak", "HWPAID_MOVE_PREV_WORD_EXCEPT_BREAK", 33698, 1, 32, -1);
            Set("MoveNextWordExceptBreak", "HWPAID_MOVE_NEXT_WORD_EXCEPT_BREAK", 33699, 1, 32, -1);
            Set("MoveWordBegin", "HWPAID_MOVE_WORD_BEGIN", 33672, 1, 32, -1);
            Set("MoveWordEnd", "HWPAID_MOVE_WORD_END", 33673, 1, 32, -1);
            Set("MoveDocumentBegin", "HWPAID_MOVE_DOCUMENT_BEGIN", 33674, 1, 32, -1);
            Set("MoveDocumentEnd", "HWPAID_MOVE_DOCUMENT_END", 33675, 1, 32, -1);
            Set("MoveLineBegin", "HWPAID_MOVE_LINE_BEGIN", 33676, 1, 32, -1);
            Set("MoveLineEnd", "HWPAID_MOVE_LINE_END", 33677, 1, 32, -1);
            Set("MoveParaBegin", "HWPAID_MOVE_PARA_BEGIN", 33678, 1, 32, -1);
            Set("MoveParaEnd", "HWPAID_MOVE_PARA_END", 33679, 1, 32, -1);
            // The frame name and the key differ here, so GetActionId("PrevPage") returns 33680
            // even though the key says PAGE_UP.
            Set("PrevPage", "HWPAID_MOVE_PAGE_UP", 33680, 1, 32, -1);
            Set("NextPage", "HWPAID_MOVE_PAGE_DOWN", 33681, 1, 32, -1);
            Set("MovePageBegin", "HWPAID_MOVE_PAGE_BEGIN", 33689, 1, 32, -1);
            Set("MovePageEnd", "HWPAID_MOVE_PAGE_END", 33690, 1, 32, -1);
            Set("MoveListBegin", "HWPAID_MOVE_LIST_BEGIN", 33682, 1, 32, -1);
            Set("MoveListEnd", "HWPAID_MOVE_LIST_END", 33683, 1, 32, -1);
            Set("MoveTopLevelBegin", "HWPAID_MOVE_TOP_LEVEL_BEGIN", 33684, 1, 32, -1);
            Set("MoveTopLevelEnd", "HWPAID_MOVE_TOP_LEVEL_END", 33685, 1, 32, -1);
            Set("MovePrevParaEnd", "HWPAID_MOVE_PREV_PARA_END", 33686, 1, 32, -1);
            Set("MoveNextParaBegin", "HWPAID_MOVE_NEXT_PARA_BEGIN", 33687, 1, 32, -1);
            Set("MovePrevParaBegin", "HWPAID_MOVE_PREV_PARA_BEGIN", 33688, 1, 32, -1);
            Set("MoveSectionUp", "HWPAID_MOVE_SECTION_UP", 33691, 1, 32, -1);
            Set("MoveSectionDown", "HWPAID_MOVE_SECTION_DOWN", 33692, 1, 32, -1);

            Set("MoveParentList", "HWPAID_MOVE_PARENT_LIST", 33693, 1, 32, -1);
            Set("MoveTopLevelList", "HWPAID_MOVE_TOP_LEVEL_LIST", 33694, 1, 32, -1);
            Set("MoveRootList", "HWPAID_MOVE_ROOT_LIST", 33695, 1, 32, -1);

            Set("MovePrevList", "HWPAID_MOVE_PREV_LIST", 33700, 1, 32, -1);
            Set("MoveNextList", "HWPAID_MOVE_NEXT_LIST", 33701, 1, 32, -1);

            Set("MoveSelPrevChar", "HWPAID_MOVE_SEL_PREV_CHAR", 33712, 1, 32, -1);
            Set("MoveSelNextChar", "HWPAID_MOVE_SEL_NEXT_CHAR", 33713, 1, 32, -1);
            Set("MoveSelPrevPos", "HWPAID_MOVE_SEL_PREV_POS", 33714, 1, 32, -1);
            Set("MoveSelNextPos", "HWPAID_MOVE_SEL_NEXT_POS", 33715, 1, 32, -1);
            Set("MoveSelPrevWord", "HWPAID_MOVE_SEL_PREV_WORD", 33718, 1, 32, -1);
            Set("MoveSelNextWord", "HWPAID_MOVE_SEL_NEXT_WORD", 33719, 1, 32, -1);
            Set("MoveSelWordBegin", "HWPAID_MOVE_SEL_WORD_BEGIN", 33720, 1, 32, -1);
            Set("MoveSelWordEnd", "HWPAID_MOVE_SEL_WORD_END", 33721, 1, 32, -1);
            Set("MoveSelDocumentBegin", "HWPAID_MOVE_SEL_DOCUMENT_BEGIN", 33722, 1, 32, -1);
            Set("MoveSelDocumentEnd", "HWPAID_MOVE_SEL_DOCUMENT_END", 33723, 1, 32, -1);
            Set("MoveSelLineBegin", "HWPAID_MOVE_SEL_LINE_BEGIN", 33724, 1, 32, -1);
            Set("MoveSelLineEnd", "HWPAID_MOVE_SEL_LINE_END", 33725, 1, 32, -1);
            Set("MoveSelParaBegin", "HWPAID_MOVE_SEL_PARA_BEGIN", 33726, 1, 32, -1);
            Set("MoveSelParaEnd", "HWPAID_MOVE_SEL_PARA_END", 33727, 1, 32, -1);
            Set("MoveSelPageUp", "HWPAID_MOVE_SEL_PAGE_UP", 33728, 1, 32, -1);
            Set("MoveSelPageDown", "HWPAID_MOVE_SEL_PAGE_DOWN", 33729, 1, 32, -1);
            Set("MoveSelListBegin", "HWPAID_MOVE_SEL_LIST_BEGIN", 33730, 1, 32, -1);
            Set("MoveSelListEnd", "HWPAID_MOVE_SEL_LIST_END", 33731, 1, 32, -1);
            Set("MoveSelTopLevelBegin", "HWPAID_MOVE_SEL_TOP_LEVEL_BEGIN", 33732, 1, 32, -1);
            Set("MoveSelTopLevelEnd", "HWPAID_MOVE_SEL_TOP_LEVEL_END", 33733, 1, 32, -1);
            Set("MoveSelPrevParaEnd", "HWPAID_MOVE_SEL_PREV_PARA_END", 33734, 1, 32, -1);
            Set("MoveSelNextParaBegin", "HWPAID_MOVE_SEL_NEXT_PARA_BEGIN", 33735, 1, 32, -1);
            Set("MoveSelPrevParaBegin", "HWPAID_MOVE_SEL_PREV_PARA_BEGIN", 33736, 1, 32, -1);
            Set("MoveLineUp", "HWPAID_MOVE_LINE_UP", 33760, 1, 32, -1);
            Set("MoveLineDown", "HWPAID_MOVE_LINE_DOWN", 33761, 1, 32, -1);
            Set("MoveViewUp", "HWPAID_MOVE_VIEW_UP", 33762, 1, 32, -1);
            Set("MoveViewDown", "HWPAID_MOVE_VIEW_DOWN", 33763, 1, 32, -1);
            Set("MoveViewBegin", "HWPAID_MOVE_VIEW_BEGIN", 33764, 1, 32, -1);
            Set("MoveViewEnd", "HWPAID_MOVE_VIEW_END", 33765, 1, 32, -1);

            Set("MoveColumnBegin", "HWPAID_MOVE_COLUMN_BEGIN", 33768, 1, 32, -1);
            Set("MoveColumnEnd", "HWPAID_MOVE_COLUMN_END", 33769, 1, 32, -1);

            Set("MoveScrollPrev", "HWPAID_MOVE_SCROLL_PREV", 33770, 1, 32, -1);
            Set("MoveScrollNext", "HWPAID_MOVE_SCROLL_NEXT", 33771, 1, 32, -1);
            Set("MoveScrollUp", "HWPAID_MOVE_SCROLL_UP", 33772, 1, 32, -1);
            Set("MoveScrollDown", "HWPAID_MOVE_SCROLL_DOWN", 33773, 1, 32, -1);

            Set("MoveSelLineUp", "HWPAID_MOVE_SEL_LINE_UP", 33776, 1, 32, -1);
            Set("MoveSelLineDown", "HWPAID_MOVE_SEL_LINE_DOWN", 33777, 1, 32, -1);
            Set("MoveSelViewUp", "HWPAID_MOVE_SEL_VIEW_UP", 33778, 1, 32, -1);
            Set("MoveSelViewDown", "HWPAID_MOVE_SEL_VIEW_DOWN", 33779, 1, 32, -1);

            // Close and MoveClose have neighbouring ids but different actor flags, 1 and 0.
            Set("Close", "HWPAID_MOVE_CLOSE_EX", 33697, 1, -1, -1);
            Set("MoveClose", "HWPAID_MOVE_CLOSE", 33696, 0, -1, -1);

            // 테이블  커맨드
            Set("TableMoveLeftCell", "HWPAID_TABLE_MOVE_LEFT_CELL", 35600, 1, 32, -1);
            Set("TableMoveRightCell", "HWPAID_TABLE_MOVE_RIGHT_CELL", 35601, 1, 32, -1);
            Set("TableMoveRightCellAppend", "HWPAID_TABLE_MOVE_RIGHT_CELL_APPEND", 35608, 1, 32, -1);
            Set("TableMoveUpperCell", "HWPAID_TABLE_MOVE_UPPER_CELL", 35602, 1, 32, -1);
            Set("TableMoveLowerCell", "HWPAID_TABLE_MOVE_LOWER_CELL", 35603, 1, 32, -1);
            Set("TableMoveColBegin", "HWPAID_TABLE_MOVE_COL_BEGIN", 35604, 1, 32, -1);
            Set("TableMoveColEnd", "HWPAID_TABLE_MOVE_COL_END", 35605, 1, 32, -1);

            Set("TableMovePageUp", "HWPAID_TABLE_MOVE_PAGE_UP", 35607, 1, 32, -1);
            Set("TableMovePageDown", "HWPAID_TABLE_MOVE_PAGE_DOWN", 35606, 1, 32, -1);

            Set("Select", "HWPAID_EDIT_SELECT", 33969, 0, 32, -1);
            Set("SelectColumn", "HWPAID_EDIT_SELECT_COLUMN", 33970, 0, 32, -1);
            Set("Cancel", "HWPAID_EDIT_CANCEL", 34021, 1, 32, -1);
            // ParaUp and ParaDown are the only entries in either list with ActorFlag 2.
            Set("ParaUp", "HWPAID_EDIT_PARA_UP", 34030, 2, 32, -1);
            Set("ParaDown", "HWPAID_EDIT_PARA_DOWN", 34031, 2, 32, -1);
            Set("RepeatFind", "HWPAID_EDIT_REPEAT_LAST_FIND", 33824, 0, -1, -1);
            Set("ReverseFind", "HWPAID_EDIT_REPEAT_LAST_FIND_REVERSE", 33825, 0, -1, -1);
            Set("ForwardFind", "HWPAID_EDIT_REPEAT_LAST_FIND_FORWARD", 33826, 0, -1, -1);
            Set("BackwardFind", "HWPAID_EDIT_REPEAT_LAST_FIND_BACKWARD", 33827, 0, -1, -1);
            Set("GotoDlg", "HWPAID_EDIT_GOTO", 33840, 0, 32, -1);
            Set("GotoStyleDlg", "HWPAID_EDIT_GOTO_STYLE", 33841, 0, 32, -1);

            Set("FindForeBackFind", "HWPAID_FIND_FOREBACK_FIND", 33845, 1, -1, -1);
            Set("FindForeBackPage", "HWPAID_FIND_FOREBACK_PAGE", 33846, 0, -1, -1);
            Set("FindForeBackSection", "HWPAID_FIND_FOREBACK_SECTION", 33847, 0, -1, -1);
            Set("FindForeBackLine", "HWPAID_FIND_FOREBACK_LINE", 33848, 0, -1, -1);
            Set("FindForeBackStyle", "HWPAID_FIND_FOREBACK_STYLE", 33849, 0, -1, -1);
            Set("FindForeBackCtrl", "HWPAID_FIND_FOREBACK_CTRL", 33850, 0, -1, -1);
            Set("FindForeBackBookmark", "HWPAID_FIND_FOREBACK_BOOKMARK", 33851, 0, -1, -1);
            Set("FindForeBackSelectCtrl", "HWPAID_FIND_FOREBACK_SELECT_CTRL", 33852, 0, -1, -1);

            Set("ReturnPrevPos", "HWPAID_RETURN_PREV_POS", 34024, 0, -1, -1);
            Set("GoToObject", "HWPAID_SELECT_CTRL_REVERSE", 33999, 0, -1, -1);
            Set("GoToPrevObject", "HWPAID_SELECT_CTRL_FRONT", 33998, 0, -1, -1);

            // ViewOptionPaper shares id 34580 with StatusBarLayout, but its sending flag is -1
            // where StatusBarLayout's is 32.
            Set("ViewOptionPaper", "HWPAID_VIEW_OPTION_PAPER", 34580, 0, -1, -1);
            Set("Zoom100", "HWPAID_VIEW_ZOOM_NORMAL", 34561, 0, 32, -1);

            // The same id, 54048, is given to FullScreen further down with sending flag -1.
            // GetCommand(54048) returns whichever of the two the collection enumerates first.
            Set("StatusBarFullScreen", "HWPAID_FRAME_FULL_SCREEN", 54048, 0, 32, -1);

            Set("HyperlinkJump", "HWPAID_HYPERLINK_JUMP", 34770, 0, 32, -1);
            Set("HyperlinkPrev", "HWPAID_HYPERLINK_BACKWARD", 34771, 0, 32, -1);
            Set("HyperlinkNext", "HWPAID_HYPERLINK_FORWARD", 34772, 0, 32, -1);

            Set("RightShiftBlock", "HWPAID_RIGHTSHIFT_BLOCK", 34823, 1, 32, -1);
            Set("LeftShiftBlock", "HWPAID_LEFTSHIFT_BLOCK", 34822, 0, 32, -1);

            Set("PrevNote", "HWPAID_NOTE_TO_PREV", 35851, 0, 32, -1);
            Set("NextNote", "HWPAID_NOTE_TO_NEXT", 35852, 0, 32, -1);

            Set("PrevMemo", "HWPAID_MEMO_TO_PREV", 34888, 0, 32, -1);
            Set("NextMemo", "HWPAID_MEMO_TO_NEXT", 34889, 0, 32, -1);

            // File
            Set("CloseDocument", "HWPAID_FILE_CLOSE", 53296, 0, -1, -1);
            Set("Exit", "HWPAID_FILE_QUIT", 53456, 0, -1, -1);

            // View
            Set("FullScreenEnd", "HWPAID_FRAME_FULL_SCREEN_END", 54049, 0, -1, -1);
            // The scroll-bar toggles are the only entries in this section with sending flag 256.
            Set("HorizScrollBar", "HWPAID_VIEW_HORZ_SCROLL_BAR", 54052, 0, 256, -1);
            Set("VertScrollBar", "HWPAID_VIEW_VERT_SCROLL_BAR", 54053, 0, 256, -1);
            Set("", 23348, 0, -1, -1);
            Set("", 23346, 0, -1, -1);
            Set("", 23347, 0, -1, -1);
            Set("", 23349, 0, -1, -1);
            // The split commands use ids 54162 to 54165, set out of numeric order.
            Set("SplitScreenAll", "HWPAID_WINDOW_SPLIT_ALL", 54164, 0, -1, -1);
            Set("SplitScreenNone", "HWPAID_WINDOW_NOSPLIT", 54165, 0, -1, -1);
            Set("SplitScreenVert", "HWPAID_WINDOW_SPLIT_VERT", 54162, 0, -1, -1);
            Set("SplitScreenHoriz", "HWPAID_WINDOW_SPLIT_HORZ", 54163, 0, -1, -1);
            Set("WindowSplitMemo", "HWPAID_WINDOW_SPLIT_MEMO", 54153, 0, -1, -1);
            Set("", 54150, 0, -1, -1);
            Set("", 54151, 0, -1, -1);
            Set("", 54152, 0, -1, -1);
            Set("FrameNextPane", "HWPAID_FRAME_NEXT_PANE", 54168, 0, -1, -1);
            Set("", 54176, 0, -1, -1);
            // Ids 23346 to 23349 map to the tile, cascade and minimize window arrangements.
            Set("ArrangeWindowsHoriz", "HWPAID_WINDOW_ALIGN_TILE_HORZ", 23346, 0, -1, -1);
            Set("ArrangeWindowsVert", "HWPAID_WINDOW_ALIGN_TILE_VERT", 23347, 0, -1, -1);
            Set("ArrangeWindowsCascade", "HWPAID_WINDOW_ALIGN_CASCADE", 23348, 0, -1, -1);
            Set("ArrangeWindowsIcon", "HWPAID_WINDOW_MINIMIZE_ALL", 23349, 0, -1, -1);
            // Only the name is given, so WindowList ends with ActionId -1, ActorFlag 0, both flags
            // -1 and an empty key.
            Set("WindowList", -1);
            Set("FullScreen", "HWPAID_FRAME_FULL_SCREEN", 54048, 0, -1, -1);

            // Addtional Commands
            Set("Homepage", 36176, 0, -1, -1);
            Set("BugBoard", 36190, 0, -1, -1);
            Set("UserConfigDlg", 24103, 0, -1, -1);
            Set("UserSkinDlg", 24104, 0, -1, -1);
            Set("AboutDlg", 36187, 0, -1, -1);

            // Context Menu
            Set("StatusBarPageInfoCtx", -1, 1, 256, -1);
            Set("StatusBarColumnNoCtx", -1, 1, 256, -1);
            Set("StatusBarLineInfoCtx", -1, 1, 256, -1);
            Set("StatusBarCharUnitCtx", -1, 1, 256, -1);
            Set("StatusBarCharacterInfoCtx", -1, 1, 256, -1);
            Set("StatusBarControlInfoCtx", -1, 1, 256, -1);
            Set("StatusBarViewTypeCtx", -1, 1, 256, -1);
            Set("StatusBarOverCtx", -1, 1, 256, -1);
            Set("StatusBarViewModeCtx", -1, 1, 256, -1);
            Set("StatusBarZoomSliderCtx", -1, 1, 256, -1);
            Set("StatusBarZoomInfoCtx", -1, 1, 256, -1);

            // Only commands registered since the first pass reach the XML parse here. Commands
            // read earlier keep whatever the Set calls above gave them.
            SetFromTable();
        }

        /// <summary>
        /// Scans every command and returns the first whose ActionId equals actionID, or null when
        /// none does. When several names share an id, the result depends on the enumeration order
        /// of Commands.Values.
        /// </summary>
        public Command GetCommand(int actionID)
        {
            foreach (HwpCommand findCommand in HwpApp.CommandManager.Commands.Values)
            {
                // Null entries in the collection are skipped rather than dereferenced.
                if (findCommand != null && findCommand.ActionId == actionID)
                {
                    return findCommand;
                }
            }
            return null;
        }

        /// <summary>
        /// 주어진 command를 실행해도 되는지 DRM에 물어본다.
        /// 연산 코드는 ActionId 또는 문서에 따라 알아서 결정한다.
        /// </summary>
        /// <param name="command">체크할 커맨드</param>
        /// <param name="currentFrame">현재 프레임</param>
        /// <returns>실행해도 되면 true, false가 리턴되면 실행해선 안 된다.</returns>
        public bool CheckExecute(Command command, FrameWindow currentFrame)
        {
            // Both arguments are required. A null command or null frame yields false without
            // consulting the DRM.
            if (command == null || currentFrame == null)
            {
                return false;
            }

            HwpCommand cmd = command as HwpCommand;

            if (cmd == null)
            {
                return false;
            }

            // Commands with an engine id are checked by that id. Commands left at -1, such as
            // StatusBarZoomDec, are checked by name together with the frame's window handle.
            if (cmd.ActionId != -1)
            {
                return HwpDRMManagerCli.Instance.CheckActionExecute(cmd.ActionId);
            }
            else
            {
                return HwpDRMManagerCli.Instance.CheckActionExecute(cmd.Name, currentFrame.GetWindowHandle(true));
            }
        }

        public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
        {
            // Returns false for a null command or a non-HwpCommand. Otherwise the DRM answer for
            // the command's ActionId is returned as is.
            if (command == null)
                return false;

            HwpCommand cmd = command as HwpCommand;

            if (cmd == null)
                return false;

            // Unlike CheckExecute, this has no separate branch for ActionId -1, so -1 itself is
            // passed to CheckActionEnable.
            return HwpDRMManagerCli.Instance.CheckActionEnable(cmd.ActionId);
        }

        public bool CheckInsertEnabled(string  filename)
        {
            // A null or empty file name is refused without calling the DRM.
            if (String.IsNullOrEmpty(filename))
            {
                return false;
            }
            return HwpDRMManagerCli.Instance.CheckInsertEnabled(filename);
        }

        #endregion

        /// <summary>
        /// HWP액션 아이디를 이름으로 변환해서 커맨드를 지정한다.
        /// (만들기 귀찮아서 일반화 시킴).
        /// </summary>
        /// <param name="commandName">세팅할 커맨드 명.</param>
        /// <param name="actionId">세팅할 액션 아이디.</param>
        /// <param name="actorFlag">동작 플래그</param>
        /// <param name="sendingUpdateFlag">업데이트 플래그.</param>
        /// <param name="checkingUpdateFlag">체크 플래그</param>
        private static void Set(string commandName,
                                int actionId = -1,
                                int actorFlag = 0,
                                int sendingUpdateFlag = -1,
                                int checkingUpdateFlag = -1)
        {
            // Forwards to the keyed overload with an empty SubStringKey. Callers with an int
            // second argument land here because the literal cannot convert to string.
            Set(commandName, "", actionId, actorFlag, sendingUpdateFlag, checkingUpdateFlag);
        }

        private static void Set(string commandName,
                                string subStringKey,
                                int actionId = -1,
                                int actorFlag = 0,
                                int sendingUpdateFlag = -1,
                                int checkingUpdateFlag = -1)
        {
            // Null or empty names return immediately, before any lookup.
            if (String.IsNullOrEmpty(commandName))
            {
                return;
            }

            // The cast gives null when the name is not registered or the registered command is not
            // an HwpCommand. In either case nothing is changed.
            HwpCommand hwpCommand = HwpApp.CommandManager.GetCommand(commandName) as HwpCommand;
            if (hwpCommand != null)
            {
                hwpCommand.ActionId = actionId;
                hwpCommand.SubStringKey = subStringKey;
                hwpCommand.ActorFlag = actorFlag;
                // Note the crossing: the sixth argument (checkingUpdateFlag) goes to UpdateFlag
                // and the fifth (sendingUpdateFlag) goes to SendingUpdatFlag. ParaLeft's 32
                // therefore ends up in SendingUpdatFlag.
                hwpCommand.UpdateFlag = checkingUpdateFlag;
                hwpCommand.SendingUpdatFlag = sendingUpdateFlag;
            }
        }

        /// <summary>
        /// Gives each command not read before whose command-table element carries an actionId that
        /// engine action: the commands the lists above do not name.
        /// </summary>
        private void SetFromTable()
        {
            // Walks every registered command, not only those named by Set, so commands with no Set
            // line can still get an id from their table element.
            foreach (Command command in HwpApp.CommandManager.Commands.Values)
            {
                HwpCommand hwpCommand = command as HwpCommand;
                // Because of short-circuit evaluation, read.Add runs only for HwpCommands with
                // non-empty OuterXml. Add returning false means the command was read in an earlier
                // pass, so it is skipped. Commands with empty OuterXml never enter the set.
                if (hwpCommand == null || string.IsNullOrEmpty(hwpCommand.OuterXml) || !read.Add(hwpCommand))
                    continue;
                // Each command's OuterXml is parsed as its own document. LoadXml throws
                // XmlException on malformed markup, and that exception propagates out of the Init
                // method that called this.
                XmlDocument table = new XmlDocument();
                table.LoadXml(hwpCommand.OuterXml);
                // GetAttribute returns an empty string when the root element has no actionId
                // attribute. That case leaves the id from Set in place.
                string actionId = table.DocumentElement.GetAttribute("actionId");
                // int.Parse accepts only an integer string. For example, actionId="34193" gives
                // 34193, while a non-numeric value throws FormatException.
                if (actionId.Length > 0)
                    hwpCommand.ActionId = int.Parse(actionId);
            }
        }

        #region Utility

        /// <summary>
        /// 커맨드로 부터 작은 이미지를 리턴한다.
        /// </summary>
        /// <param name="actionId">구할 커맨드의 액션 아이디</param>
        public static Image GetCommandSmallImage(int actionId)
        {
            // Returns null when the collection is null or no matching command yields an image.
            var commands = HwpApp.CommandManager.Commands;
            if (commands != null)
            {
                foreach (HwpCommand i in commands.Values)
                {
                    if (i.ActionId == actionId)
                    {
                        // A match whose image lookup returns null does not end the search. For
                        // example, if StatusBarFitPage has no image for 34562, ZoomFit's image can
                        // still be returned.
                        Image image = HwpApp.ImageManager.GetImage(i.SmallImage);

                        if (image != null)
                        {
                            return image;
                        }
                    }
                }
            }

            return null;
        }

        public static string GetCommandCaption(int actionId)
        {
            // Unlike the image lookup, this returns the caption of the first id match even when
            // that caption is empty.
            var commands = HwpApp.CommandManager.Commands;
            if (commands != null)
            {
                foreach (HwpCommand i in commands.Values)
                {
                    if (i.ActionId == actionId)
                    {
                        return i.Caption;
                    }
                }
            }

            // An empty string, not null, signals that no command has this action id.
            return "";
        }

        public static int GetActionId(string commandName)
        {
            // Matches on Name with ordinal string equality and returns the first match's id.
            var commands = HwpApp.CommandManager.Commands;
            if (commands != null)
            {
                foreach (HwpCommand i in commands.Values)
                {
                    if (i.Name == commandName)
                    {
                        return i.ActionId;
                    }
                }
            }

            // The result is -1 both when no command has this name and when the named command has
            // no engine action, so callers cannot tell the two apart from the value alone.
            return -1;
        }

        #endregion
    }
}
