namespace Talretec.Util
{
    using System;
    using System.IO;

    /// <summary>
    /// Process-wide state of the native web browser library (TalretecWebBrowser.dll). Init loads it
    /// once and points its cookie and cache storage at the user's folder; each web view then makes
    /// its own TalretecWebBrowserProxy. The apps call Shutdown and Close when they exit.
    /// </summary>
    public static class TalretecWebBrowserUtil
    {
        private static TalretecWebBrowserProxy library;

        /// <summary>
        /// Cookie and cache folder of the browser.
        /// </summary>
        public static string StoragePath
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec"), "WebBrowser");
            }
        }

        /// <summary>
        /// Loads the library and sets its storage folder; later calls do nothing.
        /// </summary>
        public static void Init()
        {
            if (library != null)
            {
                return;
            }

            library = new TalretecWebBrowserProxy();
            if (library.setStoragePath != null)
            {
                library.setStoragePath(StoragePath, true);
            }
        }

        /// <summary>
        /// True when the native browser can be created, so the feature that needs it can open.
        /// </summary>
        /// <param name="featureName">string id of the feature that asks</param>
        public static bool IsUsable(string featureName)
        {
            Init();
            return library.IsLoaded();
        }

        /// <summary>
        /// Releases the native browser object of the library.
        /// </summary>
        public static void Shutdown()
        {
            if (library != null)
            {
                library.Dispose();
            }
        }

        /// <summary>
        /// Drops the library state; a later Init loads it again.
        /// </summary>
        public static void Close()
        {
            library = null;
        }
    }
}
