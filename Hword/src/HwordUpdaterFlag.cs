/// \addtogroup HwordViewerUpdater
/// @{
/**
        UpdaterFlag의 범위는 0x00000001 ~ 0x08000000 이다.
        default Flag는 -1 이다.
*/
internal static class HwordUpdaterFlag
{
    /// <summary>
    /// Returns true when any bit of checkFlag is set in flags, not only when all are. With All (-1)
    /// as flags every nonzero check matches; with None (0) as either argument the result is always
    /// false.
    /// </summary>
    static public bool IsContain(int flags, int checkFlag)
    {
        return 0 != (flags & checkFlag);
    }

    /// <summary>
    /// All is -1, every bit set, so it contains every flag below, including bits not yet defined.
    /// </summary>
    public const int All = -1;
    public const int None = 0;
    public const int ShapeSelChange = (1 << 0);
    public const int ModifiedWorkingPage = (1 << 1);
    public const int RunActor = (1 << 2);
    public const int ActiveDocumentChanged = (1 << 3);
    public const int MovePage = (1 << 4);
    /// <summary>
    /// Bit 5 is not assigned; a new flag can take it without shifting the others.
    /// </summary>
    public const int TableSelected = (1 << 6);
    public const int ZoomChanged = (1 << 7); //!< 줌 변경 여부를 체크(스크롤바 SmallChage를 위해)
    public const int LayoutEnded = (1 << 8); //!< 배치 완료 여부를 체크
    public const int WordCountUpdated = (1 << 9);
    public const int ViewModeChanged = (1 << 10); //!< 인쇄레이아웃/HTML 모드 변경 여부를 체크
    public const int ThemeChanged = (1 << 11);  //!< 배경테마 변경 여부를 체크
    public const int FrameStatusChanged = (1 << 12); //!< 프레임 명령 연산 처리 되었을때
    public const int DocumentModified = (1 << 13); //!< 문서가 수정되는 명령을 수행했을 때 
    public const int TranslateUpdated = (1 << 14); //!< Input Translater(*.dll) 설정이 변경되었을 때.
    public const int ModifiedDocumentProperties = (1 << 15); //!< 문서 등록정보.
    public const int ModifiedBackgroundFill = (1 << 16); //!< 배경 채우기
    public const int PositionSelected = (1 << 17); //!< 위치 선택 상태 변경 Updater Flag
    public const int DrawingCached = (1 << 18); //!< 그림캡쳐를 하기위한 캐쉬 생성 업데이터 Flag.
    public const int ShapeSelected = (1 << 19);
    public const int Layouting = (1 << 20);
    public const int DrawingTableModeChanged = (1 << 21);
    public const int DocProtectionChanged = (1 << 22);

}
/// @}
