using System.Windows;

namespace Hwp.XControl
{
    //-----------------------------------------------------------------------------
    // - ID
    //-----------------------------------------------------------------------------

    /// <summary>
    /// XControl UI와 사용자 코드가 전달하는 데이터 종류
    /// </summary>
    public class ID
    {
        #region 기타

        /// <summary> 매개변수를 파라미터셋으로 보냄 </summary>
        public const int ArgsSet = 1;
        /// <summary> 결과값을 파라미터셋으로 보냄 </summary>
        public const int ResultSet = 2;

        #endregion

        #region 파라미터셋 사용

        /// <summary> 파라미터셋 시작번호 : 진짜파라미터셋 아래번호부터 채움 </summary>
        public const int Arg_Begin = 1;
        /// <summary> 파라미터셋 사용방법 번호 1 </summary>
        public const int Arg_1 = 1;
        /// <summary> 파라미터셋 사용방법 번호 2 </summary>
        public const int Arg_2 = 2;
        /// <summary> 파라미터셋 사용방법 번호 3 </summary>
        public const int Arg_3 = 3;
        /// <summary> 파라미터셋 사용방법 번호 4 </summary>
        public const int Arg_4 = 4;
        /// <summary> 파라미터셋 사용방법 번호 5 </summary>
        public const int Arg_5 = 5;
        /// <summary> 파라미터셋 사용방법 번호 6 </summary>
        public const int Arg_6 = 6;
        /// <summary> 파라미터셋 사용방법 번호 7 </summary>
        public const int Arg_7 = 7;
        /// <summary> 파라미터셋 사용방법 번호 8 </summary>
        public const int Arg_8 = 8;
        /// <summary> 파라미터셋 사용방법 번호 9 </summary>
        public const int Arg_9 = 9;
        /// <summary> 파라미터셋 사용방법 번호 10 </summary>
        public const int Arg_10 = 10;
        /// <summary> 파라미터셋 사용방법 번호 11 </summary>
        public const int Arg_11 = 11;
        /// <summary> 파라미터셋 사용방법 번호 12 </summary>
        public const int Arg_12 = 12;
        /// <summary> 파라미터셋 사용방법 번호 13 </summary>
        public const int Arg_13 = 13;
        /// <summary> 파라미터셋 사용방법 번호 14 </summary>
        public const int Arg_14 = 14;
        /// <summary> 파라미터셋 사용방법 번호 15 </summary>
        public const int Arg_15 = 15;
        /// <summary> 파라미터셋 사용방법 번호 16 </summary>
        public const int Arg_16 = 16;
        /// <summary> 파라미터셋 사용방법 번호 17 </summary>
        public const int Arg_17 = 17;
        /// <summary> 파라미터셋 사용방법 번호 18 </summary>
        public const int Arg_18 = 18;
        /// <summary> 파라미터셋 사용방법 번호 19 </summary>
        public const int Arg_19 = 19;
        /// <summary> 파라미터셋 사용방법 번호 20 </summary>
        public const int Arg_20 = 20;

        #endregion

        #region 결과셋으로 사용

        /// <summary> 파라미터셋 시작번호 : 진짜파라미터셋 아래번호부터 채움 </summary>
        public const int Result_Begin = 1;
        /// <summary> 파라미터셋 사용방법 번호 1 </summary>
        public const int Result_1 = 1;
        /// <summary> 파라미터셋 사용방법 번호 2 </summary>
        public const int Result_2 = 2;
        /// <summary> 파라미터셋 사용방법 번호 3 </summary>
        public const int Result_3 = 3;
        /// <summary> 파라미터셋 사용방법 번호 4 </summary>
        public const int Result_4 = 4;
        /// <summary> 파라미터셋 사용방법 번호 5 </summary>
        public const int Result_5 = 5;
        /// <summary> 파라미터셋 사용방법 번호 6 </summary>
        public const int Result_6 = 6;
        /// <summary> 파라미터셋 사용방법 번호 7 </summary>
        public const int Result_7 = 7;
        /// <summary> 파라미터셋 사용방법 번호 8 </summary>
        public const int Result_8 = 8;
        /// <summary> 파라미터셋 사용방법 번호 9 </summary>
        public const int Result_9 = 9;
        /// <summary> 파라미터셋 사용방법 번호 10 </summary>
        public const int Result_10 = 10;
        /// <summary> 파라미터셋 사용방법 번호 11 </summary>
        public const int Result_11 = 11;
        /// <summary> 파라미터셋 사용방법 번호 12 </summary>
        public const int Result_12 = 12;
        /// <summary> 파라미터셋 사용방법 번호 13 </summary>
        public const int Result_13 = 13;
        /// <summary> 파라미터셋 사용방법 번호 14 </summary>
        public const int Result_14 = 14;
        /// <summary> 파라미터셋 사용방법 번호 15 </summary>
        public const int Result_15 = 15;
        /// <summary> 파라미터셋 사용방법 번호 16 </summary>
        public const int Result_16 = 16;
        /// <summary> 파라미터셋 사용방법 번호 17 </summary>
        public const int Result_17 = 17;
        /// <summary> 파라미터셋 사용방법 번호 18 </summary>
        public const int Result_18 = 18;
        /// <summary> 파라미터셋 사용방법 번호 19 </summary>
        public const int Result_19 = 19;
        /// <summary> 파라미터셋 사용방법 번호 20 </summary>
        public const int Result_20 = 20;

        #endregion

        #region 컨트롤별 데이터 값

        #region FileDialog
        /// <summary> FileDialog open/save 여부 </summary>
        public const int OpenFileDialog = 1;
        /// <summary> FileDialog default Ext </summary>
        public const int DefExt = 2;
        /// <summary> FileDialog default FileName </summary>
        public const int FileName = 3;
        /// <summary> FileDialog flag </summary>
        public const int Flags = 4;
        /// <summary> FileDialog Filter </summary>
        public const int Filter = 5;
        /// <summary> FileDialog ParentWnd </summary>
        public const int ParentWnd = 6;
        /// <summary>
        /// Adds an all-files entry to the filter list. Its value 7 follows ParentWnd, so file
        /// dialog slots run 1 to 8 with no gaps.
        /// </summary>
        public const int AddAllFilter = 7;
        /// <summary>
        /// Separate from AddAllFilter. Slot 9 after it belongs to SupportDrag in the InsertPicture
        /// group, so a new file dialog slot must not take 9.
        /// </summary>
        public const int AddImageFilterInShellCmdBarCtrl = 8;

        #endregion

        #region InsertPicture
        /// <summary> ID_InsertPicture Dialog File Name </summary>
        public const int OFN_Title = 30;
        /// <summary> ID_InsertPicture Dialog File Path </summary>
        public const int OFN_InitialDir = 31;
        /// <summary> ID_InsertPicture Dialog Multi File Path </summary>
        public const int OFN_File = 32;
        /// <summary> ID_InsertPicture Dialog Default Filter Index</summary>
        public const int OFN_FilterIndex = 33;

        /// <summary> ID_InsertPicture Setting 값 확인 </summary>
        public const int SupportDrag = 9;
        /// <summary> ID_InsertPicture Setting </summary>
        public const int SupportTreatAsChar = 10;
        /// <summary> ID_InsertPicture Setting </summary>
        public const int SupportAdjustPrevObj = 11;
        /// <summary> ID_InsertPicture Setting </summary>
        public const int SupportAdjustTableCell = 12;
        /// <summary> ID_InsertPicture Setting </summary>
        public const int SupportInsertFileNameInCaption = 13;
        /// <summary> ID_InsertPicture Setting </summary>
        public const int SupportAutoRotate = 14;
        /// <summary> ID_InsertPicture 기존 경로 </summary>
        public const int OldPath = 15;
        /// <summary> ID_InsertPicture 색상 깊이</summary>
        public const int Depth = 16;
        /// <summary> ID_InsertPicture 해상도/(내장)/(연결) 정보</summary>
        public const int Dpi = 17;
        /// <summary> ID_InsertPicture 그림에서 글상자로 버튼 보이기</summary>
        public const int SupportUseTextInPicture = 18;
        /// <summary> ID_InsertPicture File Path Cnt </summary>
        public const int GetPathCount = 48;
        /// <summary> ID_InsertPicture Dialog Multi File Name </summary>
        public const int GetPathNames = 49;
        /// <summary> ID_InsertPicture DEFAULT FORMAT </summary>
        public const int SetOpenImageFlag = 50;
        /// <summary> ID_InsertPicture SetMarker </summary>
        public const int SetMarker = 51;
        /// <summary> ID_InsertPicture Dialog File Path </summary>
        public const int GetPathName = 52;
        /// <summary> ID_InsertPicture Dialog File Name </summary>
        public const int GetFileName = 53;

        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. SupportDrag 사용(끄기 전) </summary>
        public const int IsCreateOnDrag = 54;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. SupportTreatAsChar 사용(끄기 전) </summary>
        public const int IsTreatAsChar = 55;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. SupportAdjustPrevObj 사용(끄기 전) </summary>
        public const int IsAdjustPrevObj = 56;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. SupportAdjustTableCell 사용(끄기 전) </summary>
        public const int IsAdjustTableCell = 57;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. SupportInsertFileNameInCaption 사용(끄기 전) </summary>
        public const int IsInsertFileNameInCaption = 58;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. SupportAutoRotate 사용(끄기 전) </summary>
        public const int IsAutoRotate = 59;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 스타일 저장 (끄기 전) </summary>
        public const int IsSaveStyle = 60;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 지시어 저장 (끄기 전) </summary>
        public const int IsSaveCommand = 61;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 매크로 저장 (끄기 전) </summary>
        public const int IsSaveMacro = 62;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 한쪽방향 관련 문서도 저장 (끄기 전) </summary>
        public const int IsSaveNormalDoc = 63;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 글자 모양 보존 (끄기 전) </summary>
        public const int IsKeepCharShape = 64;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 문단 모양 보존 (끄기 전) </summary>
        public const int IsKeepParaShape = 65;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 스타일 보존 (끄기 전) </summary>
        public const int IsKeepStyle = 66;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 구역 정보 보존 (끄기 전) </summary>
        public const int IsKeepPageLayout = 67;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 문서 포함 (끄기 전) </summary>
        public const int IsEmbedded = 68;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 가로/세로 도형과 바로앞 개체 함께 조절 사용(끄기 전) </summary>
        public const int EnableAdjustTableCell = 69;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 개체에 책갈피 이름 삽입 사용(끄기 전) </summary>
        public const int IsInsertBookmark = 70;
        /// <summary> 개체 옵션 다이얼로그를 끄며 값을 가져옴. 그림에서 글상자로 버튼(끄기 전) </summary>
        public const int IsUseTextInPicture = 71;

        #endregion

        #region TreeView('TVI'Item, 'TVIS'unningSortChild)

        /// <summary> 지정한 item의 ID </summary>
        public const int TVI_ItemID = 100;
        /// <summary> 지정한 item의 text </summary>
        public const int TVI_Text = 101;
        /// <summary> 지정한 item의 image index </summary>
        public const int TVI_ImageIndex = 102;
        /// <summary> 지정한 item의 SelectedImage index </summary>
        public const int TVI_SelectedImageIndex = 103;

        /// <summary> 정렬할 tree의 parent item id </summary>
        public const int TVIS_ParentItemID = 104;
        /// <summary> 정렬할 tree의 child item이 들어갈 위치의 id </summary>
        public const int TVIS_InsertAfterID = 105;

        #endregion

        #region CTime

        /// <summary> Year </summary>
        public const int Year = 200;
        /// <summary> Month </summary>
        public const int Month = 201;
        /// <summary> Day </summary>
        public const int Day = 202;
        /// <summary> DayOfWeek </summary>
        public const int DayOfWeek = 203;
        /// <summary> Hour </summary>
        public const int Hour = 204;
        /// <summary> Minute </summary>
        public const int Minute = 205;
        /// <summary> Second </summary>
        public const int Second = 206;
        /// <summary> Millisecond </summary>
        public const int Millisecond = 207;

        #endregion

        #region list ctrl

        /// <summary>
        /// List control owner-draw slots start at 1000 so they stay clear of the file dialog,
        /// picture, tree view and time ranges below it.
        /// </summary>
        public const int OwnerDrawItem = 1000;
        /// <summary>
        /// Width of an owner-drawn item, read alongside OwnerDrawItem in the same parameter set.
        /// </summary>
        public const int OwnerDrawItemWidth = 1001;
        /// <summary>
        /// Height of an owner-drawn item, paired with OwnerDrawItemWidth.
        /// </summary>
        public const int OwnerDrawItemHeight = 1002;

        #endregion

        #region Message 관련
        /// <summary>
        /// Slot 2000 carries the ID of the control that owns a message, kept above every data slot
        /// range in this class.
        /// </summary>
        public const int OwnerControlID = 2000;
        #endregion

        #region string 파라메터의 enum값 

        /// <summary>
        /// These values are enum values for a string parameter, not slot numbers. They reuse 1 to
        /// 12, so they must never be mixed with the Arg or Result slots in one set.
        /// </summary>
        public const int DocSummaryOption = 1;
        /// <summary> 문서 내용의 한자수 </summary>
        public const int DocSummaryHanja = 2;
        /// <summary> 문서 내용의 글자 수 </summary>
        public const int DocSummaryCharacters = 3;
        /// <summary> 문서 내용의 글자 수(공백 포함) </summary>
        public const int DocSummaryCharactersExceptSpace = 4;
        /// <summary> 문서 내용의 어절 수 </summary>
        public const int DocSummaryWords = 5;
        /// <summary> 문서 내용의 줄 수 </summary>
        public const int DocSummaryLines = 6;
        /// <summary> 문서 내용의 문단 수 </summary>
        public const int DocSummaryParas = 7;
        /// <summary> 문서 내용의 쪽 수 </summary>
        public const int DocSummaryPages = 8;
        /// <summary> 문서 내용의 원고지 매수 </summary>
        public const int DocSummaryWongogi = 9;
        /// <summary>
        /// Number 11 is skipped between DocSummaryObject and DocSummarySelected, so the values are
        /// not a continuous range.
        /// </summary>
        public const int DocSummaryObject = 10;
        /// <summary>
        /// Sits at 12, not 11. Code that loops 1 through 12 will meet a value with no constant.
        /// </summary>
        public const int DocSummarySelected = 12;

        #endregion

        #endregion

    }

    //-----------------------------------------------------------------------------
    // - ControlType
    //-----------------------------------------------------------------------------

    /// <summary>
    /// <para>XController UI 컨트롤의 종류</para>
    /// </summary>
    public class ControlType
    {
        #region 컨트롤 유형

        /// <summary> Dialog </summary>
        public const int Dialog = 1;
        /// <summary> Button </summary>
        public const int Button = 2;
        /// <summary> Radio </summary>
        public const int Radio = 3;
        /// <summary> Check </summary>
        public const int Check = 4;
        /// <summary> Spin </summary>
        public const int Spin = 5;
        /// <summary> Edit </summary>
        public const int Edit = 6;
        /// <summary> Combo </summary>
        public const int Combo = 7;
        /// <summary> List </summary>
        public const int List = 8;
        /// <summary> ListView </summary>
        public const int ListView = 9;
        /// <summary> TreeView </summary>
        public const int TreeView = 10;

        /// <summary> Static </summary>
        public const int Static = 11;

        /// <summary> ScrollBar </summary>
        public const int ScrollBar = 12;
        /// <summary> Canvas </summary>
        public const int Canvas = 13;
        /// <summary> Tab </summary>
        public const int Tab = 14;

        /// <summary> Slider </summary>
        public const int Slider = 15;

        /// <summary> MenuItem(popup menu 클릭 처리) </summary>
        public const int MenuItem = 16;

        /// <summary> CDateTime : DateTimePicker 컨트롤 </summary>
        public const int DateTime = 17;

        /// <summary> CProgress : NSProg 컨트롤 </summary>
        public const int Progress = 18;

        /// <summary> GroupBox </summary>
        public const int GroupBox = 19;

        #endregion

    }

    //-----------------------------------------------------------------------------
    // - Method
    //-----------------------------------------------------------------------------

    /// <summary>
    /// <para>XControl UI와 사용자 코드가 주고받는 메시지 이름</para>
    /// </summary>
    public class Method
    {
        #region 다이얼로그 / 컨트롤 동작

        /// <summary>
        /// Message names are matched with plain string equality, so a name must match its receiver
        /// exactly, including case.
        /// </summary>
        public const string Dispose = "Dispose";
        /// <summary>
        /// InitDialog and OnInitDialog are different names, and each receiver matches only the one
        /// it expects.
        /// </summary>
        public const string InitDialog = "InitDialog";
        public const string OnInitDialog = "OnInitDialog";
        /// <summary>
        /// A separate name from OnInitDialog, so a receiver can tell a base-only init request
        /// apart.
        /// </summary>
        public const string OnInitDialogOnlyBase = "OnInitDialogOnlyBase";
        /// <summary>
        /// Sent when the dialog is confirmed. OnCheckValidateValue is a separate name for the
        /// validation step.
        /// </summary>
        public const string OnOk = "OnOk";
        public const string OnCheckValidateValue = "OnCheckValidateValue";
        public const string OnCancel = "OnCancel";
        public const string OnClose = "OnClose";
        /// <summary>
        /// The receiver answers with one of the ControlType values.
        /// </summary>
        public const string GetControlType = "GetControlType";
        public const string EnableWindow = "EnableWindow";
        public const string ShowWindow = "ShowWindow";
        public const string SetWindowPos = "SetWindowPos";
        public const string SetWindowText = "SetWindowText";
        public const string SetDescription = "SetDescription";
        public const string SetHelpUrl = "SetHelpUrl";
        /// <summary>
        /// Kept apart from SetWindowText so the receiver can tell appending text from replacing it.
        /// </summary>
        public const string SetWindowTextConcat = "SetWindowTextConcat";
        public const string GetWindowText = "GetWindowText";
        public const string UpdateData = "UpdateData";
        public const string UpdateWindow = "UpdateWindow";
        public const string Invalidate = "Invalidate";
        public const string CreateContentBitmap = "CreateContentBitmap";
        public const string CreateItemBitmap = "CreateItemBitmap";
        public const string Clear = "Clear";
        public const string PopupMenu = "PopupMenu";
        public const string UpdateMenu = "UpdateMenu";
        public const string UpdateItem = "UpdateItem";
        public const string GetClientRect = "GetClientRect";
        public const string SetFocus = "SetFocus";
        public const string GetFocus = "GetFocus";
        public const string IsFocused = "IsFocused";
        public const string IsWindowEnabled = "IsWindowEnabled";
        public const string IsWindowVisible = "IsWindowVisible";
        public const string SetRedraw = "SetRedraw";
        public const string GetRedraw = "GetRedraw";
        public const string SetCheck = "SetCheck";
        public const string GetCheck = "GetCheck";
        public const string SetExtendedStyle = "SetExtendedStyle";
        public const string GetExtendedStyle = "GetExtendedStyle";
        public const string SetNoListText = "SetNoListText";
        public const string SetNoEditText = "SetNoEditText";
        public const string EnsureVisible = "EnsureVisible";
        public const string SetItemText = "SetItemText";
        public const string GetItemText = "GetItemText";
        public const string GetNextItem = "GetNextItem";
        public const string InsertColumn = "InsertColumn";
        public const string SetColumnWidth = "SetColumnWidth";
        public const string GetColumnWidth = "GetColumnWidth";
        public const string InsertItem = "InsertItem";
        public const string AddItem = "AddItem";
        public const string InsertItemEx = "InsertItemEx";
        public const string DeleteItem = "DeleteItem";
        public const string DeleteAllItems = "DeleteAllItems";
        public const string DeleteAll = "DeleteAll";
        public const string SetItemState = "SetItemState";
        public const string GetItemState = "GetItemState";
        public const string SetItem = "SetItem";
        public const string GetItem = "GetItem";
        public const string SetItemData = "SetItemData";
        public const string GetItemData = "GetItemData";
        public const string GetItemCount = "GetItemCount";
        public const string SetSel = "SetSel";
        public const string GetSel = "GetSel";
        public const string SelectString = "SelectString";
        public const string SelectITSItem = "SelectITSItem";
        public const string SpinInit = "SpinInit";
        public const string SetPos = "SetPos";
        public const string GetPos = "GetPos";
        public const string GetCurrentPos = "GetCurrentPos";
        public const string GetPosByRef = "GetPosByRef";
        public const string SetAccel = "SetAccel";
        public const string SetRange = "SetRange";
        public const string GetRange = "GetRange";
        /// <summary>
        /// DoModal and DoModalEx are distinct names and are routed separately.
        /// </summary>
        public const string DoModal = "DoModal";
        public const string DoModalEx = "DoModalEx";
        public const string Close = "Close";
        public const string PostNcDestroy = "PostNcDestroy";
        public const string AddString = "AddString";
        public const string ComboSpinInit = "ComboSpinInit";
        public const string SetComboSpinStyle = "SetComboSpinStyle";
        public const string GetText = "GetText";
        public const string GetLBTextLen = "GetLBTextLen";
        public const string GetLBText = "GetLBText";
        public const string InsertString = "InsertString";
        public const string DeleteString = "DeleteString";
        public const string FindStringExact = "FindStringExact";
        public const string FindString = "FindString";
        public const string FindItem = "FindItem";
        /// <summary>
        /// IsDontcare, SetDontcare and SetDontcarePos share a prefix but are each matched as a
        /// whole string.
        /// </summary>
        public const string IsDontcare = "IsDontcare";
        public const string SetDontcare = "SetDontcare";
        public const string SetDontcarePos = "SetDontcarePos";
        public const string SetDpi = "SetDpi";
        public const string GetDpi = "GetDpi";
        public const string SetRatio = "SetRatio";
        public const string GetRatio = "GetRatio";
        public const string GetUnit = "GetUnit";
        public const string Deltapos = "Deltapos";
        public const string GetCount = "GetCount";
        public const string GetCurSel = "GetCurSel";
        public const string SetCurSel = "SetCurSel";
        public const string ResetContent = "ResetContent";
        public const string IsError = "IsError";
        public const string GetParent = "GetParent";
        public const string GetHWnd = "GetHWnd";
        public const string SetLimitText = "SetLimitText";
        public const string SetMultiline = "SetMultiline";
        public const string SetEditable = "SetEditable";
        public const string SetPasswordMode = "SetPasswordMode";
        public const string SetDefaultButton = "SetDefaultButton";
        public const string GetColor = "GetColor";
        public const string SetColor = "SetColor";
        public const string InitializeData = "InitializeData";
        public const string GetCurStyle = "GetCurStyle";
        public const string SetCurStyle = "SetCurStyle";
        public const string SetScrollInfo = "SetScrollInfo";
        public const string GetScrollInfo = "GetScrollInfo";
        public const string GetScrollPos = "GetScrollPos";
        public const string SetScrollPos = "SetScrollPos";
        public const string SetTabTitle = "SetTabTitle";
        public const string GetTabTitle = "GetTabTitle";
        /// <summary>
        /// This is a message name string. It is not the Win32 PostMessage call.
        /// </summary>
        public const string PostMessage = "PostMessage";
        public const string Expand = "Expand";
        public const string ExpandAllChild = "ExpandAllChild";
        public const string SetTopItem = "SetTopItem";
        public const string SelectItem = "SelectItem";
        public const string GetSelectedItem = "GetSelectedItem";
        public const string GetSelectedCount = "GetSelectedCount";
        public const string GetParentItem = "GetParentItem";
        public const string GetRootItem = "GetRootItem";
        public const string GetChildItem = "GetChildItem";
        public const string GetPrevSiblingItem = "GetPrevSiblingItem";
        public const string GetNextSiblingItem = "GetNextSiblingItem";
        public const string SetImageIndex = "SetImageIndex";
        public const string RemovePage = "RemovePage";
        public const string ShowPage = "ShowPage";
        public const string HidePage = "HidePage";
        public const string SetCursorPos = "SetCursorPos";
        public const string GetCursorPos = "GetCursorPos";
        public const string SetReadOnly = "SetReadOnly";
        public const string PreTranslateMessage = "PreTranslateMessage";
        public const string GetSelectedText = "GetSelectedText";
        public const string ReplaceSel = "ReplaceSel";
        public const string Enable = "Enable";
        public const string IsEnabled = "IsEnabled";
        public const string PlayAnimation = "PlayAnimation";
        public const string SetEndStyle = "SetEndStyle";
        /// <summary>
        /// A message name only; nothing here says what table it refers to.
        /// </summary>
        public const string CodeTable = "CodeTable";
        public const string GetPageSize = "GetPageSize";
        public const string SetPageSize = "SetPageSize";
        public const string GetKeyScrollSize = "GetKeyScrollSize";
        public const string SetKeyScrollSize = "SetKeyScrollSize";
        public const string SetSystemTime = "SetSystemTime";
        public const string GetSystemTime = "GetSystemTime";
        public const string GetPrinterStatusMessage = "GetPrinterStatusMessage";
        public const string GetNativePrinterName = "GetNativePrinterName";
        public const string GetPrinterType = "GetPrinterType";
        public const string SetPrinterFromName = "SetPrinterFromName";
        public const string IsHaveVirtualPrinter = "IsHaveVirtualPrinter";
        public const string InsertPrinterToTail = "InsertPrinterToTail";
        public const string SetDMDefaultSource = "SetDMDefaultSource";
        public const string GetDefaultSourceParameter = "GetDefaultSourceParameter";
        public const string GetDataType = "GetDataType";
        public const string GetItemNumber = "GetItemNumber";
        public const string GetItemBool = "GetItemBool";
        public const string GetItemFloat2 = "GetItemFloat2";
        public const string InsertSection = "InsertSection";
        public const string InsertItemText = "InsertItemText";
        public const string InsertItemBool = "InsertItemBool";
        public const string InsertItemNumber = "InsertItemNumber";
        public const string InsertItemFloat2 = "InsertItemFloat2";
        public const string IsDelayMeasure = "IsDelayMeasure";
        public const string ResetDefaultFocus = "ResetDefaultFocus";
        public const string UnselectAll = "UnselectAll";

        #endregion

        #region 공용 다이얼로그

        /// <summary>
        /// Agent handles this name with MessageBoxHelper when the app proxy does not take it.
        /// </summary>
        public const string MessageBox = "MessageBox";
        /// <summary>
        /// Agent answers this name itself with a Windows Forms folder picker. It reads Arg_1 and
        /// writes Result_1 and Result_2.
        /// </summary>
        public const string FolderDialog = "FolderDialog";
        /// <summary>
        /// This and the next six names all go to FileDialogHelper. Agent first fills ParentWnd if
        /// the caller left it unset.
        /// </summary>
        public const string FileDialog = "FileDialog";
        public const string SecFileDialog = "SecFileDialog";
        public const string ImageFileDialog = "ImageFileDialog";
        public const string QCorrectFileDialog = "QCorrectFileDialog";
        public const string UserInfoFileDialog = "UserInfoFileDialog";
        public const string InsertDocFileDialog = "InsertDocFileDialog";
        public const string PrintToImageDialog = "PrintToImageDialog";
        /// <summary>
        /// Listed under common dialogs, but Agent has no special branch for it, so only the app
        /// proxy can handle it.
        /// </summary>
        public const string SortItems = "SortItems";
        public const string SetSelectionCharShape = "SetSelectionCharShape";

        #endregion

        #region 이벤트

        /// <summary>
        /// Event names share one namespace with the action names above, so a new name must not
        /// collide with any existing one.
        /// </summary>
        public const string EventSizeChanged = "EventSizeChanged";
        public const string EventGotFocus = "EventGotFocus";
        public const string EventLostFocus = "EventLostFocus";
        public const string EventButtonClicked = "EventButtonClicked";
        public const string EventComboSelChanged = "EventComboSelChanged";
        public const string EventComboTextChanged = "EventComboTextChanged";
        public const string EventComboDropDownOpened = "EventComboDropDownOpened";
        public const string EventSpinPosChanged = "EventSpinPosChanged";
        public const string EventSpinTextChanged = "EventSpinTextChanged";
        public const string EventSliderPosChanged = "EventSliderPosChanged";
        public const string EventEditTextChanged = "EventEditTextChanged";
        public const string EventListSelChanged = "EventListSelChanged";
        public const string EventListKeyDown = "EventListKeyDown";
        public const string EventListCheckChanged = "EventListCheckChanged";
        public const string EventListItemDbClicked = "EventListItemDbClicked";
        public const string EventListViewHeaderDbClicked = "EventListViewHeaderDbClicked";
        public const string EventListPrinterSetting = "EventListPrinterSetting";
        public const string EventListPrinterSelected = "EventListPrinterSelected";
        public const string EventListPrinterStatusChanged = "EventListPrinterStatusChanged";
        public const string EventListViewItemClicked = "EventListViewItemClicked";
        public const string EventListViewItemDbClicked = "EventListViewItemDbClicked";
        public const string EventListViewSelChanged = "EventListViewSelChanged";
        public const string EventListViewKeyDown = "EventListViewKeyDown";
        public const string EventListViewMouseRButtonUp = "EventListViewMouseRButtonUp";
        public const string EventTreeViewSelChanged = "EventTreeViewSelChanged";
        /// <summary>
        /// The spelling "TreeVie" is part of the matched string. Correcting it on one side only
        /// breaks delivery.
        /// </summary>
        public const string EventTreeVieKeyDown = "EventTreeVieKeyDown";
        public const string EventTreeViewMouseRButtonUp = "EventTreeViewMouseRButtonUp";
        public const string EventTabSelChanged = "EventTabSelChanged";
        public const string EventMenuItemClicked = "EventMenuItemClicked";
        public const string EventCtrlMenuItemClicked = "EventCtrlMenuItemClicked";
        public const string EventScrollChanged = "EventScrollChanged";
        public const string EventColorChanged = "EventColorChanged";
        public const string EventMouseMove = "EventMouseMove";
        public const string EventMouseLButtonDown = "EventMouseLButtonDown";
        public const string EventMouseLButtonUp = "EventMouseLButtonUp";
        public const string EventMouseRButtonDown = "EventMouseRButtonDown";
        public const string EventMouseRButtonUp = "EventMouseRButtonUp";

        #endregion
    }
}
