/*
 * A mutable holder of five scroll values, all zero after construction; nothing checks how they
 * relate, such as nPos lying between nMin and nMax.
 */
namespace HwpEngineWrapper
{
    /****************************************************************************    
     @ Name        : ScrollInfo
     @ Description : 스크롤 정보
    ****************************************************************************/
    public class ScrollInfo
    {
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;
        public ScrollInfo()
        {
            nMin = 0;
            nMax = 0;
            nPage = 0;
            nPos = 0;
            nTrackPos = 0;
        }
    }
}
