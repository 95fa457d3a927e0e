/*
 * Checks that a view mode saved by one recent manager is read back by a new manager on the same
 * per-user folders, and that stored values that are no view mode are refused. Each test gets fresh
 * folders, which xUnit disposes through Dispose.
 */
using System;
using System.IO;
using HanPhoto;
using Shared.Tests;
using Xunit;

namespace HanPhoto.Tests
{
    /// <summary>
    /// The view mode HanPhoto keeps between runs in the recent-settings file (recentInfo.xml of
    /// its version, "HPhoto" 110, in a temp per-user folder).
    /// </summary>
    public sealed class HanPhotoRecentManagerTests : IDisposable
    {
        readonly UserFolders folders = new UserFolders();

        public void Dispose()
        {
            folders.Dispose();
        }

        HanPhotoRecentManager Open()
        {
            // Each call makes a new manager, standing for a new run.
            return folders.StartRecentManager<HanPhotoRecentManager>("HPhoto", "110");
        }

        [Fact]
        public void ViewModeIsSavedOnExitAndReadAtTheNextStart()
        {
            HanPhotoRecentManager first = Open();
            first.AddViewMode();
            // Save writes the file that the next Open reads.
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
            // The stored value is written straight into the file, with no manager involved.
            File.WriteAllText(UserFolders.CreateEngine(null, "110", "HPhoto").PathManager.RecentInfoPath, "<Root><HPhoto><FrameInfos><ViewMode Value=\"" + stored + "\" /></FrameInfos></HPhoto></Root>");

            int value = 1;
            // For "3", "-1" or "single", GetViewMode returns false.
            Assert.False(Open().GetViewMode(ref value));
        }
    }
}
