using System;
using System.IO;
using System.Reflection;
using HanPhoto;
using Talretec.Controls.Manager;
using Xunit;

namespace HanPhoto.Tests
{
    /// <summary>
    /// The view mode HanPhoto keeps between runs in the recent-settings file (recentInfo.xml of
    /// its version). The manager is set up over a temp file as RecentManager.Init does it with an
    /// engine (path manager of "HPhoto" 110, caching ini manager); the engine is WPF and does not
    /// load here.
    /// </summary>
    public sealed class HanPhotoRecentManagerTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "HanPhotoRecent_" + Guid.NewGuid().ToString("N"));
        readonly string file;

        public HanPhotoRecentManagerTests()
        {
            Directory.CreateDirectory(dir);
            file = Path.Combine(dir, "recentInfo.xml");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        HanPhotoRecentManager Open()
        {
            PathManager paths = new PathManager();
            paths.Init(null, null, "110", "HPhoto");
            HanPhotoRecentManager manager = new HanPhotoRecentManager();
            typeof(RecentManager).GetProperty("PathManager").GetSetMethod(true).Invoke(manager, new object[] { paths });
            typeof(RecentManager).GetProperty("IniManager").GetSetMethod(true).Invoke(manager, new object[] { new IniManager(file, true) });
            return manager;
        }

        [Fact]
        public void ViewModeIsSavedOnExitAndReadAtTheNextStart()
        {
            HanPhotoRecentManager first = Open();
            first.AddViewMode();
            first.Save();

            int value = -1;
            Assert.True(Open().GetViewMode(ref value));
            Assert.Equal(HanPhotoApp.Instance.PhotoEngineSite.GetBeforeViewMode(), value);
        }

        [Theory]
        [InlineData("3")]
        [InlineData("-1")]
        [InlineData("single")]
        public void StoredValueThatIsNoViewModeIsNotApplied(string stored)
        {
            File.WriteAllText(file, "<Root><HPhoto><FrameInfos><ViewMode Value=\"" + stored + "\" /></FrameInfos></HPhoto></Root>");

            int value = 1;
            Assert.False(Open().GetViewMode(ref value));
        }
    }
}
