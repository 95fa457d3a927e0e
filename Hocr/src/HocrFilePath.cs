namespace Hocr
{
    /// <summary>
    /// The folders Hocr keeps its own files in, taken from the control engine's path manager.
    /// </summary>
    sealed class HocrFilePath
    {
        /// <summary>
        /// The app's folder in the user's data (AppData\Talretec\User\Hocr), without a trailing
        /// separator; the image view puts its resampled temp.jpg there.
        /// </summary>
        public string UserDataDirectory
        {
            get
            {
                return HocrApp.ControlEngine.PathManager.AppDataUserAppDir.TrimEnd('\\');
            }
        }
    }
}
