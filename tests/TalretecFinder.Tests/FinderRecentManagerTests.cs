using System.Collections.Generic;
using Shared.Tests;
using Xunit;

namespace TalretecFinder.Tests
{
    /// <summary>
    /// What the finder keeps between runs: the folders to index, the search words, the columns
    /// shown on each tab and the version whose index is on disk.
    /// </summary>
    public class FinderRecentManagerTests : IClassFixture<UserFolders>
    {
        readonly UserFolders folders;

        public FinderRecentManagerTests(UserFolders folders)
        {
            this.folders = folders;
        }

        /// <summary>
        /// Add and remove folders (AddDirActor, DeleteDirActor): a folder added again moves to the
        /// top instead of standing twice, a removed one is gone, and the next start lists the rest.
        /// </summary>
        [Fact]
        public void IndexedFoldersKeepMostRecentFirstAcrossRuns()
        {
            TalretecFinderRecentManager run = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "901");
            Assert.Null(run.GetIndexedFolderDirList());

            run.AddIndexedFolderDir("/home/user/docs");
            run.AddIndexedFolderDir("/home/user/mail");
            run.AddIndexedFolderDir("/srv/share");
            run.AddIndexedFolderDir("/home/user/docs");
            run.DeleteIndexedFolderDir("/home/user/mail");
            run.AddIndexedFolderDir("");
            run.Save();

            TalretecFinderRecentManager next = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "901");
            Assert.Equal(new[] { "/home/user/docs", "/srv/share" }, next.GetIndexedFolderDirList());
        }

        /// <summary>
        /// The search box's words saved on close come back at the next start; closing with no
        /// list keeps them, closing with an empty one clears them.
        /// </summary>
        [Fact]
        public void SearchWordsAreSavedOnCloseAndClearedByAnEmptyList()
        {
            TalretecFinderRecentManager run = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "902");
            run.SetSearchKeywordList(new List<string> { "budget", "minutes" });
            run.SetSearchKeywordList(null);
            run.Save();

            TalretecFinderRecentManager next = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "902");
            Assert.Equal(new[] { "budget", "minutes" }, next.GetSearchKeywordList());
            next.SetSearchKeywordList(new List<string>());
            Assert.Null(next.GetSearchKeywordList());
        }

        /// <summary>
        /// Choose columns: a tab shows name, date and folder until the user changes it; the choice
        /// of one tab is kept for that tab alone, and a list that does not hold all six columns
        /// changes nothing.
        /// </summary>
        [Fact]
        public void ColumnChoiceIsKeptPerTab()
        {
            TalretecFinderRecentManager run = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "903");
            Assert.Equal(new[] { "true", "false", "false", "true", "false", "true" },
                run.GetHeaderVisibilityList((int)TabType.DocTab));

            run.SetHeaderVisibilityList((int)TabType.DocTab, new List<string> { "True", "True", "False", "False", "True", "True" });
            run.SetHeaderVisibilityList((int)TabType.DocTab, new List<string> { "True", "False" });
            run.Save();

            TalretecFinderRecentManager next = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "903");
            Assert.Equal(new[] { "True", "True", "False", "False", "True", "True" },
                next.GetHeaderVisibilityList((int)TabType.DocTab));
            Assert.Equal(new[] { "true", "false", "false", "true", "false", "true" },
                next.GetHeaderVisibilityList((int)TabType.FileTab));
        }

        /// <summary>
        /// Rebuild on a new version (CheckIndexedFolder): a first run has no version, so its index
        /// is rebuilt; the version stored after the rebuild is what the next start compares, and
        /// an empty version never clears it.
        /// </summary>
        [Fact]
        public void IndexVersionIsMissingUntilStored()
        {
            TalretecFinderRecentManager run = this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "904");
            Assert.Null(run.GetFinderAppVersion());

            run.SetFinderAppVersion("13.0.0.1");
            run.SetFinderAppVersion("");
            run.Save();

            Assert.Equal("13.0.0.1", this.folders.StartRecentManager<TalretecFinderRecentManager>(TalretecFinderAppMain.AppName, "904").GetFinderAppVersion());
        }
    }
}
