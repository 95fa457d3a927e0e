namespace Talretec.YandexDisk
{
    /// <summary>
    /// 정의된 상수가 모여있는 클래스
    /// </summary>
    class Define
    {
        #region Consts
        /// <summary>
        /// Base address of the Yandex.Disk web client.
        /// </summary>
        internal const string RootURL = @"https://disk.yandex.com/client/disk";
        /// <summary>
        /// Root folder of the disk.
        /// </summary>
        internal const string RootPath = @"/";
        #endregion
    }
}
