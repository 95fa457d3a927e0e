namespace Hocr.Updater
{
    using System;

    internal static class HocrUpdaterFlag
    {
        /// <summary>
        /// 전체
        /// </summary>
        public const Int32 All = -1;
        /// <summary>
        /// 없음
        /// </summary>
        public const Int32 None = 0;
        /// <summary>
        /// 액터
        /// </summary>
        public const Int32 RunActor = 1024;
    }
}
