/*
 * Custom window message ids for indexing progress and results, plus tab kinds.
 */
using Talretec.Base;

namespace TalretecFinder
{
    public static class Def
    {
        #region Int32 Constants

        /// <summary>
        /// Ids sit above WM_USER (0x0400), in the application-private message range.
        /// </summary>
        public const int WM_PROGRESS_CHANGED    = 0x0464; // 색인 진행 상태
        public const int WM_CURPATH_CHANGED     = 0x0465; // 현재 경로 바뀜   
        public const int WM_INDEXING_COMPLETED  = 0x0466; // 색인완료
        public const int WM_PROGRESS_RANGE_SET  = 0x0467; // progressbar range 설정
        public const int WM_COUNTRESULT_COMPLETED = 0x0468;

        #endregion
    }

    public enum TabType
    {
        /// <summary>
        /// Values count up from zero, so FolderTab equals 3.
        /// </summary>
        TotalTab = 0,
        DocTab,
        FileTab,
        FolderTab
    }
}
