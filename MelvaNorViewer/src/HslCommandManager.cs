/*
 * Assigns action IDs, parameter-set IDs, dialog names, update flags and focus and layout flags to
 * commands that are already registered by name in the application's command manager. It also
 * answers the framework's enable and execute queries for those commands. InitCommands and
 * InitDelayCommands are lists of Set calls. Set looks a command up by name and changes it only
 * when it is an HslCommand, so a name with no registered command is passed over without error.
 * CheckEnable and CheckExecute both choose between the DRM proxy's ID-based and name-based checks:
 * a positive ActionId is checked by number, anything else by the command's Name. GetCommand maps
 * an action ID back to the first command that carries it.
 */
using System;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Frame;

namespace Hsl
{
    /// <summary>
    /// HslCommandManager 클래스
    /// </summary>
    internal sealed class HslCommandManager : IAppCommandManager, IAppDRMManager
    {
        #region Constructors
        /// <summary>
        /// HslCommandManager 생성자
        /// </summary>
        public HslCommandManager()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 커맨드 초기화
        /// </summary>
        public void InitCommands()
        {
            // 명령 집합
            Set("FindDlg", 32928, 547, "FindDlg_MelvaNor", 232);				// 명령
            // Arguments follow Set's order: command name, action ID, parameter-set ID, dialog name
            // (null when there is none) and update flag, then the optional isFocusToMain and
            // isCheckLayout, which default to false and true.
            Set("OpenDlg", 53761, 0, null, 0x00060000);		// 명령
            Set("PrintDlg", 32784, 546, "PrintDlg_MelvaNor", 0x00060000); // 명령
            Set("RecentFileList", 53761, 0, null, -1);		// 명령
            Set("StatusBarZoomDlg", 53335, 12318, "ZoomDlg_MelvaNor", 0x000100F8);	// 명령
            // An action ID of -1 makes HslCommand.IsEnabled report true whenever a frame is
            // current, without asking the frame. It also sends DRM checks to the name-based
            // overloads, because -1 is not positive.
            Set("TalretecSpaceTitlebarButton", -1, 0, null, -1);									// 명령
            // Passing false for isCheckLayout is carried into the frame's IsEnabledAction call as
            // its layout-check argument; commands that take the defaults keep it true.
            Set("LoadNetfficeDlg", 53808, 0, null, -1, false, false);												// 명령
            Set("LogInNetffice", 53398, 0, null, -1, false, false);												// 명령
            Set("DramezaDefaultSetting", -1, 0, null, -1);       // 기본 설정 보기
        }

        /// <summary>
        /// Delay 커맨드 초기화
        /// </summary>
        public void InitDelayCommands()
        {
            // Delay된 명령 생성
            Set("DocInfoDlg", 32771, 12306, "DocInfoDlg_MelvaNor", -1);	// 명령
            Set("ConfirmReadPasswordDlg", 32777, 582, "ConfirmRWPasswordDlg", -1);				// 명령
            Set("CloseDocument", 53763, 0, null, -1);										// 명령
            Set("Exit", 53791, 0, null, -1, false, false);																// 명령
            Set("RecentFile", 53761, 0, null, -1);											// 명령
            Set("DocInfoDlg", 32771, 12306, "DocInfoDlg_MelvaNor", -1);  // 명령
            Set("OpenToEditMode", -1, 0, null, -1);
            Set("DeleteNonFile", -1, 0, null, -1);                                                  // 명령
            Set("SplitScreenNone", 33044, 0x02C9, null, -1);																		// 명령
            Set("ZoomDlg", 53324, 12318, "ZoomDlg_MelvaNor", 0x00000050);	// 명령
            Set("ViewShow", 53443, 0, null, -1);									// 명령
            // ShowCurrent and ViewShow share action 53443 and differ only in their parameter-set
            // ID, so GetCommand(53443) returns whichever of the two the command collection
            // enumerates first.
            Set("ShowCurrent", 53443, 0x0000025e, null, -1);
            Set("ShowNext", 34504, 0, null, -1, false, false);													// 명령
            Set("ShowPrevious", 34503, 0, null, -1, false, false);											// 명령
            Set("ShowFirst", 34509, 0, null, -1, false, false);													// 명령
            Set("ShowLast", 34510, 0, null, -1, false, false);													// 명령
            Set("NavigatorDocList", 35585, 0, null, -1, false, false);							// 명령
            Set("NavigatorPageList", 35074, 0, null, -1, false, false);							// 명령
            Set("ShowHelp", 34498, 0, "ShowHelpDlg", -1, false, false);						// 명령
            Set("AutoTransition", 34499, 0, null, -1, false, false);							// 명령
            Set("QuitRunShow", 34501, 0, null, -1, false, false);									// 명령
            Set("PreviewHandlerCopy", 34594, 0, null, -1);
            Set("BreakBlackScreen", 34465, 0, null, -1, false, false);							// 명령
            Set("BreakWhiteScreen", 34466, 0, null, -1, false, false);							// 명령
            Set("VisibleInk", 34467, 0, null, -1, false, false);										// 명령
            Set("ShowEmpasisEffectStart", 34496, 0, null, -1, false, false);						// 명령
            Set("ShowEmpasisEffectStop", 34497, 0, null, -1, false, false);						// 명령
            Set("ShowSlideFixed", 34344, 0x00003001, null, -1, false, false);								// 명령
            Set("ShowSlideFixed", 34344, 0x00003001, null, 232);												// 명령
            Set("Stamp1List", 53449, 0x00003001, null, -1);													// 명령
            Set("Stamp2List", 53450, 0x00003001, null, -1);												// 명령
            Set("SetupStampDlg", 34317, 571, "SetupShowDlg", -1);							// 명령
            Set("ShowEmpasisEffect", 34345, 0, null, 232);											// 명령
            Set("ShowPageListDlg", 53469, 648, "ShowPageListDlg", -1);											// 명령
            Set("CursorArrow", 34477, 0, null, -1, false, false);											// 명령
            Set("CursorAimingPoint", 34478, 0x000002d0, null, -1, false, false);									// 명령
            // The Cursor* commands from CursorAimingPoint onward share action 34478 and parameter
            // set 0x000002d0, so they differ only by name. Because the ID is positive, their DRM
            // checks all go by that one ID.
            Set("CursorTripleChevronsArrow", 34478, 0x000002d0, null, -1, false, false);							// 명령
            Set("CursorRedArrow", 34478, 0x000002d0, null, -1, false, false);											// 명령
            Set("CursorBaton", 34478, 0x000002d0, null, -1, false, false);											// 명령
            Set("CursorLaserRed", 34478, 0x000002d0, null, -1, false, false);										// 명령
            Set("CursorLaserBlue", 34478, 0x000002d0, null, -1, false, false);										// 명령
            Set("CursorLaserGreen", 34478, 0x000002d0, null, -1, false, false);									// 명령
            Set("CursorLaserYellow", 34478, 0x000002d0, null, -1, false, false);								// 명령
            Set("PointerSpotlight", 34487, 0, null, -1, false, false);									// 명령
            Set("SpotlightZoomIn", 34534, 0, null, -1, false, false);											// 명령
            Set("AutoArrowMode", 34490, 0, null, -1, false, false);								// 명령
            Set("ShowArrowMode", 34491, 0, null, -1, false, false);								// 명령
            Set("HideArrowMode", 34492, 0, null, -1, false, false);								// 명령
            Set("PenPointer", 34536, 0, null, -1, false, false);											// 명령
            Set("ShowStamp1", 34493, 0, null, -1);						// 명령
            Set("ShowStamp2", 34494, 0, null, -1);				// 명령
            Set("ShowStampYes", 34531, 0, null, -1);						// 명령
            // The ShowStampYes through ShowStampGood commands also share one action ID (34531), so
            // GetCommand(34531) can return any one of them, depending on enumeration order.
            Set("ShowStampNo", 34531, 0, null, -1);							// 명령
            Set("ShowStampUp", 34531, 0, null, -1);							// 명령
            Set("ShowStampDown", 34531, 0, null, -1);						// 명령
            Set("ShowStampGood", 34531, 0, null, -1);						// 명령
            Set("EraseStamp", 34495, 0, null, -1);														// 명령
            Set("ShowMemo", -1, 0, null, -1);
            Set("ShowVisibleMemo", 34468, 0, null, -1, false, false);											// 명령
            Set("ShowAddMemo", 34469, 0, null, -1, false, false);													// 명령
            Set("ShowEditMemo", 34512, 0, null, -1, false, false);												// 명령
            Set("ShowCopyMemo", 34513, 0, null, -1, false, false);												// 명령
            Set("ShowInsertMemo", 34469, 0, null, -1, false, false);											// 명령
            Set("ShowRemoveMemo", 34514, 0, null, -1, false, false);											// 명령
            Set("InkPen", 34470, 0x000002d0, null, -1, false, false);												// 명령
            Set("InkSignPen", 34470, 0x000002d0, null, -1, false, false);										// 명령
            Set("InkMarkerSignPen", 34470, 0x000002d0, null, -1, false, false);							// 명령
            Set("InkMarkerPen", 34470, 0x000002d0, null, -1, false, false);									// 명령
            Set("InkErase", 34475, 0, null, -1, false, false);													// 명령
            Set("InkEraser", 34470, 0x000002d0, null, -1, false, false);											// 명령
            Set("InkColor", 34476, 0, null, -1, false, false);													// 명령
            // ShowPenWidthStyleList is the only entry in either list that passes isFocusToMain as
            // true; its isCheckLayout keeps the default of true.
            Set("ShowPenWidthStyleList", 34533, 521, null, -1, true);									// 명령
            Set("ShowArrowShowHide", 34520, 0, null, -1, false, false);								// 명령
            Set("ShowNextHidePage", 34511, 0, null, -1, false, false);												// 명령
            Set("ShowTrayWindow", 34518, 0, null, -1, false, false);												// 명령
            Set("ShowSlideShowPopupMenu", 34519, 0, null, -1, false, false);										// 명령
            Set("ShowChangeDisplay", 34523, 0, null, -1, false, false);										// 명령
            Set("ArrangeWindowsIcon", -1, 0, null, -1);															// 명령
            Set("FullScreenKey", -1, 0, null, -1);																	// 명령
            Set("CancelFullScreen", -1, 0, null, -1);																// 명령
            Set("Homepage", -1, 0, null, -1);																		// 명령
            Set("AboutDlg", 53494, 0, "AboutDlg", -1);										// 명령
            // The 0x000100E8, 0x000100F8 and 0x00010000 values are stored in Command.UpdateFlag
            // unchanged; the -1 used elsewhere is the same default that Set itself uses.
            Set("StatusBarViewNormal", 53350, 0, null, 0x000100E8);						// 명령
            Set("StatusBarViewSorter", 53351, 0, null, 0x000100E8);						// 명령
            Set("StatusBarViewSlideShow", 53472, 0x0000025e, null, 0x000100E8);				// 명령
            Set("StatusBarViewSlideNote", 53354, 0, null, 0x000100E8);						// 명령
            Set("StatusBarPageInfo", -1, 0, null, 0x000100E8);										// 명령
            Set("StatusBarMasterName", -1, 0, null, 0x000100E8);									// 명령
            Set("StatusBarZoomSlider", 53335, 0, null, 0x000100F8);							// 명령
            Set("PaneZoomInc", 53417, 0, null, 0x000100F8);									// 명령
            Set("PaneZoomDec", 53418, 0, null, 0x000100F8);									// 명령
            Set("PaneZoomFitPage", 53416, 0, null, 0x000100E8);							// 명령
            Set("ZoomFitWindow", 53416, 0, null, 0x000100E8);							// 명령
            Set("StatusBarPageInfoMenu", -1, 0, null, 0x00010000);									// 명령
            Set("StatusBarMasterNameMenu", -1, 0, null, 0x00010000);								// 명령
            Set("StatusBarSlideNoteModeMenu", -1, 0, null, 0x00010000);								// 명령
            Set("StatusBarViewModeMenu", -1, 0, null, 0x00010000);									// 명령
            Set("StatusBarZoomFitMenu", -1, 0, null, 0x00010000);									// 명령
            Set("StatusBarZoomInOutSliderMenu", -1, 0, null, 0x00010000);							// 명령
            Set("StatusBarZoomInOutMenu", -1, 0, null, 0x00010000);								// 명령
            Set("StatusBarAddOnCountMenu", -1, 0, null, 0x00010000);								// 명령
            // Copy and SelectAll take their action IDs from the HslAID constants instead of from
            // literals; the value is stored the same way.
            Set("Copy", Hsl.Define.HslAID.HSLAID_COPY, 0, null, -1);
            Set("SelectAll", Hsl.Define.HslAID.HSLAID_SELECT_ALL, 0, null, -1);
        }

        /// <summary>
        /// 액션 ID에 해당하는 커맨드 찾기
        /// </summary>
        /// <param name="actionID">액션 ID</param>
        /// <returns>Command</returns>
        public Command GetCommand(int actionID)
        {
            // Walks every command in the application's command collection in its enumeration
            // order. The foreach casts each value to HslCommand, so the collection is expected to
            // hold only that type; a value of any other type would raise InvalidCastException
            // here.
            foreach (HslCommand cmd in HslApp.CommandManager.Commands.Values)
            {
                // The first match wins. Several commands share an ID (53761 is set for OpenDlg,
                // RecentFileList and RecentFile), so for a shared ID the result depends on
                // enumeration order. Asking for -1 returns the first command that has no action
                // ID.
                if (cmd != null && cmd.ActionId == actionID)
                {
                    return cmd;
                }
            }
            // Null when no command carries the ID.
            return null;
        }

        /// <summary>
        /// 커맨드 Execute가 가능한지 확인
        /// </summary>
        /// <param name="command">커맨드</param>
        /// <param name="currentFrame">FrameWindow 객체</param>
        /// <returns>bool</returns>
        public bool CheckExecute(Command command, Talretec.Controls.Views.FrameWindow currentFrame)
        {
            // A missing command or frame means the command cannot run.
            if (command == null || currentFrame == null)
            {
                return false;
            }
            // Commands that are not HslCommand instances carry no action ID, so they are refused
            // rather than checked.
            HslCommand mycmd = command as HslCommand;
            if (mycmd == null)
            {
                return false;
            }

            // IsDRMCheckExecute reads the frame from HslApp.Instance.Current, not from
            // currentFrame, so currentFrame serves only for the null check above. With its default
            // argument, it uses the command's own ActionId, checking by ID when positive and by
            // Name otherwise.
            return mycmd.IsDRMCheckExecute();
        }

        /// <summary>
        /// 커맨드가 활성화되어 있는지 확인
        /// </summary>
        /// <param name="command">커맨드</param>
        /// <param name="flag">커맨드 업데이트 플래그</param>
        /// <param name="currentFrame">FrameWindow 객체</param>
        /// <returns>bool</returns>
        public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
        {
            if (command == null || currentFrame == null)
            {
                return false;
            }
            HslCommand mycmd = command as HslCommand;
            if (mycmd == null)
            {
                return false;
            }

            // Zero or negative IDs, such as the -1 from Set's default, fall to the name-based
            // check. Unlike CheckExecute, the window handle here comes from the frame that is
            // passed in.
            if (mycmd.ActionId > 0)
            {
                return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionEnable(mycmd.ActionId, currentFrame.GetWindowHandle(true));
            }
            else
            {
                return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionEnable(mycmd.Name, currentFrame.GetWindowHandle(true));
            }                                                                                                                         
        }

        /// <summary>
        /// 파일 삽입 수행
        /// </summary>
        /// <param name="filename">파일이름</param>
        /// <returns>bool</returns>
        public bool CheckInsertEnabled(string filename)
        {
            // Any file name, including null or empty, is accepted.
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// 명령을 목록에 추가
        /// </summary>
        /// <param name="commandName">명령 이름</param>
        /// <param name="actionId">Action ID</param>
        /// <param name="parameterSetId">ParameterSet ID</param>
        /// <param name="dlgName">다이얼로그 이름</param>
        /// <param name="updateFlag">갱신 플래그</param>
        private static void Set(string commandName, int actionId = -1, int parameterSetId = 0, string dlgName = null, int updateFlag = -1, bool isFocusToMain = false, bool isCheckLayout = true)
        {
            // The pattern match skips a null result or a command of another type. So Set never
            // creates a command, and names without a registered HslCommand are ignored.
            if (HslApp.CommandManager.GetCommand(commandName) is HslCommand cmd)
            {
                cmd.ActionId = actionId;
                cmd.ParameterSetId = parameterSetId;
                cmd.DlgName = dlgName;
                // Every field is overwritten, so when the same name is Set twice, the later call's
                // values replace the earlier ones in full. UpdateFlag is inherited from Command
                // rather than declared on HslCommand.
                cmd.UpdateFlag = updateFlag;
                cmd.IsFocusToMain = isFocusToMain;
                cmd.IsCheckLayout = isCheckLayout;
            }
        }
        #endregion
    }
}
