using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shared.Tests
{
    /// <summary>
    /// A temp per-user AppData folder (Mono takes ApplicationData from XDG_CONFIG_HOME), deleted
    /// at the end, and the apps' engines and recent managers on it. The per-user paths are joined
    /// with '\': on Linux FileStream takes that as one file name while XmlDocument.Load reads it as
    /// a URI with '/'; a link makes both spellings one file, as they are on Windows.
    /// </summary>
    public sealed class UserFolders : IDisposable
    {
        readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public UserFolders()
        {
            Root = Path.Combine(Path.GetTempPath(), "TalretecUser_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "appdata"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "appdata"));
        }

        public string Root { get; private set; }

        [DllImport("libc", SetLastError = true)]
        static extern int symlink(string target, string linkPath);

        /// <summary>
        /// An engine of the app with its paths only (Engine's constructor makes the WPF managers,
        /// which Mono cannot load), its recentInfo.xml folder ready for both spellings.
        /// </summary>
        public static Engine CreateEngine(string productName, string versionName, string appName)
        {
            Engine engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));
            PathManager paths = new PathManager();
            paths.Init(engine, productName, versionName, appName);
            typeof(Engine).GetProperty("PathManager").GetSetMethod(true).Invoke(engine, new object[] { paths });

            string windowsPath = paths.RecentInfoPath;
            string unixPath = windowsPath.Replace('\\', '/');
            if (!Directory.Exists(Path.GetDirectoryName(unixPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(unixPath));
                if (symlink(windowsPath, unixPath) != 0)
                    throw new IOException("symlink failed: " + Marshal.GetLastWin32Error());
            }
            return engine;
        }

        /// <summary>
        /// The recent manager of a start of the app, on the version's recentInfo.xml.
        /// </summary>
        public T StartRecentManager<T>(string appName, string versionName) where T : RecentManager, new()
        {
            T recentManager = new T();
            recentManager.Init(CreateEngine(null, versionName, appName));
            return recentManager;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.oldConfigHome);
            Directory.Delete(Root, true);
        }
    }
}
