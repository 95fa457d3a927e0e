using Talretec.Controls;

namespace Hocr.Updater
{
    static class HocrUpdaterFlag
    {
        public const int All        = -1;                   //All
        public const int None       = 0x0000;               //None

        /// <summary>
        /// Set so the check runs only once per Run.
        /// </summary>
        public const int RunActor   = 0x0400; // 1024      //Run 실행시 1회만 체크 하기 위한 Flag
    }
}
