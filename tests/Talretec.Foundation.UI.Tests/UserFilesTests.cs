using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>
    /// A temp program folder (PathManager.ExeDir) and a temp per-user AppData folder (Mono takes
    /// ApplicationData from XDG_CONFIG_HOME), both deleted at the end. The per-user paths are
    /// joined with '\': on Linux File.Exists and FileStream take that as one file name, while
    /// XmlDocument.Load reads it as a URI with '/'. UserFile makes both spellings one file, as
    /// they are on Windows.
    /// </summary>
    public sealed class UserFolders : IDisposable
    {
        readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public UserFolders()
        {
            Root = Path.Combine(Path.GetTempPath(), "TalretecUserFiles_" + Guid.NewGuid().ToString("N"));
            ExeDir = Path.Combine(Root, "exe") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(ExeDir);
            Directory.CreateDirectory(Path.Combine(Root, "appdata"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "appdata"));
            PathManager.ExeDir = ExeDir;
        }

        public string Root { get; private set; }

        public string ExeDir { get; private set; }

        [DllImport("libc", SetLastError = true)]
        static extern int symlink(string target, string linkPath);

        /// <summary>
        /// Links the '/' spelling of a per-user path to its '\' spelling; returns the path.
        /// </summary>
        public string UserFile(string windowsPath)
        {
            string unixPath = windowsPath.Replace('\\', '/');
            Directory.CreateDirectory(Path.GetDirectoryName(unixPath));
            if (symlink(windowsPath, unixPath) != 0)
                throw new IOException("symlink failed: " + Marshal.GetLastWin32Error());
            return windowsPath;
        }

        public static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.oldConfigHome);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// What an app reads at start before any engine exists (HclAppMain.ShowSplash, FrameEngine.Init,
    /// the easter egg): the last frame placement, the options, the theme and the culture.
    /// </summary>
    public class UserFilesTests : IClassFixture<UserFolders>
    {
        readonly UserFolders folders;

        public UserFilesTests(UserFolders folders)
        {
            this.folders = folders;
        }

        static PathManager Paths(string versionName, string appName)
        {
            PathManager paths = new PathManager();
            paths.Init(null, null, versionName, appName);
            return paths;
        }

        [Fact]
        public void FramePlacementIsReadFromTheAppsRecentInfo()
        {
            UserFolders.Write(this.folders.UserFile(Paths("901", "Hcl").RecentInfoPath),
                "<Root><Hcl><PositionInfo><Frame x=\"10\" y=\"20.5\" width=\"800\" height=\"600\" /></PositionInfo></Hcl>" +
                "<Hword><PositionInfo><Frame x=\"1\" y=\"2\" /></PositionInfo></Hword></Root>");

            Point point = new Point();
            Size size = new Size();
            Assert.True(RecentManager.GetFramePositionInfo("Hcl", "901", ref point, ref size));
            Assert.Equal(new Point(10, 20.5), point);
            Assert.Equal(new Size(800, 600), size);

            // A placement without its size is not used, and nothing is changed.
            Point other = new Point(7, 7);
            Assert.False(RecentManager.GetFramePositionInfo("Hword", "901", ref other, ref size));
            Assert.Equal(new Point(7, 7), other);
            Assert.False(RecentManager.GetFramePositionInfo("Hcl", "999", ref other, ref size));
        }

        [Fact]
        public void OptionsAreReadAndSavedInTheCommonSection()
        {
            string path = this.folders.UserFile(Paths("902", "Hcl").OptionInfoPath);
            UserFolders.Write(path,
                "<Root><Common><OptionInfo><TFOffice value=\"1\" /><LogUploadUrl value=\"http://127.0.0.1/log\" /></OptionInfo></Common></Root>");

            Framework framework = new Framework();
            framework.InitOptionInfo("902");
            Assert.Equal(1, framework.GetOption("TFOffice"));
            Assert.True(framework.IsOption("TFOffice"));
            Assert.Equal(0, framework.GetOption("DisableWebHelp"));
            Assert.False(framework.IsOption("DisableWebHelp"));
            Assert.Equal("http://127.0.0.1/log", framework.GetOptionString("LogUploadUrl"));
            Assert.Equal(string.Empty, framework.GetOptionString("ChatBotVersion"));

            framework.SetOption("DisableWebHelp", 1);
            Framework reader = new Framework();
            reader.InitOptionInfo("902");
            Assert.False(reader.IsOption("DisableWebHelp"));

            framework.SaveOption();
            reader.InitOptionInfo("902");
            Assert.True(reader.IsOption("DisableWebHelp"));
            Assert.True(reader.IsOption("TFOffice"));
        }

        [Fact]
        public void ThemeIsSeededFromTheProgramFolderAndKeptPerUser()
        {
            UserFolders.Write(Path.Combine(this.folders.ExeDir, "themeInfo.xml"),
                "<Root><Hcl><ThemeInfo><UxXmlName value=\"Drameza2016\" /><SkinName value=\"Dark\" /></ThemeInfo></Hcl></Root>");
            UserFolders.Write(Path.Combine(this.folders.ExeDir, "Hcl.String.ja-JP.dll"), string.Empty);

            this.folders.UserFile(PathManager.GetThemeInfoPath("903"));
            this.folders.UserFile(PathManager.GetThemeInfoPath("904"));
            ThemeInfo theme = ThemeInfo.CreateThemeInfo("Hcl", "903");
            Assert.Equal("Drameza2016", theme.UxXmlName);
            Assert.Equal("Dark", theme.SkinName);
            Assert.Null(theme.CultureName);
            Assert.Null(theme.IsRtlLayout);
            Assert.Null(ThemeInfo.CreateThemeInfo("Hword", "903").SkinName);

            theme.SkinName = "LightGray";
            theme.CultureName = "ja-JP";
            theme.IsRtlLayout = false;

            ThemeInfo again = ThemeInfo.CreateThemeInfo("Hcl", "903");
            Assert.Equal("LightGray", again.SkinName);
            Assert.False(again.IsRtlLayout);
            Assert.Equal("Dark", ThemeInfo.CreateThemeInfo("Hcl", "904").SkinName);

            // The theme's culture is taken when its string library is installed.
            Assert.Equal("ja-JP", PathManager.GetRealCultureName(null, again, "Hcl", "903"));
        }

        /// <summary>
        /// With no usable culture asked for, an installed string library is chosen: the TFOffice
        /// option (seeded from the program folder's optionInfo.xml) skips en-US, otherwise ko-KR
        /// is skipped; no library at all gives null.
        /// </summary>
        [Theory]
        [InlineData("CultA", "912", "en-US|ja-JP", null, "ja-JP")]
        [InlineData("CultB", "913", "ko-KR|zh-CN", "<Root><Common><OptionInfo /></Common></Root>", "zh-CN")]
        [InlineData("CultC", "914", "", null, null)]
        public void CultureIsChosenFromTheInstalledStringLibraries(string appName, string versionName, string cultures, string userOptions, string expected)
        {
            UserFolders.Write(Path.Combine(this.folders.ExeDir, "optionInfo.xml"),
                "<Root><Common><OptionInfo><TFOffice value=\"1\" /></OptionInfo></Common></Root>");
            foreach (string culture in cultures.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                UserFolders.Write(Path.Combine(this.folders.ExeDir, appName + ".String." + culture + ".dll"), string.Empty);
            string userOptionPath = this.folders.UserFile(Paths(versionName, appName).OptionInfoPath);
            if (userOptions != null)
                UserFolders.Write(userOptionPath, userOptions);

            ThemeInfo theme = ThemeInfo.CreateThemeInfo(appName, versionName);
            Assert.Equal(expected, PathManager.GetRealCultureName("fr-FR", theme, appName, versionName));
            if (expected != null && userOptions == null)
                Assert.True(File.Exists(userOptionPath));
        }
    }
}
