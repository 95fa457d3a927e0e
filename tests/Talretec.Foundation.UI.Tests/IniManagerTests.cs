/*
 * Exercises IniManager, which reads and writes a nested XML settings file addressed by section,
 * group, element and attribute. Each test gets its own temp folder and a file path in a subfolder
 * that does not exist yet, and Dispose deletes the folder. The tests contrast a caching manager
 * (second constructor argument true), whose SetValue stays in memory until Save or a forced set,
 * with a non-caching one that writes through at once. They also cover indexed element lists,
 * clearing at three levels, and recovery from a truncated file signalled through the static
 * HasBeenReset.
 */
using System;
using System.IO;
using Talretec.Controls.Manager;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>The XML settings file every recent, option and theme store of the framework sits on.</summary>
    public class IniManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh Guid-named folder
        /// and no file is shared between tests.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "TalretecIniTests_" + Guid.NewGuid().ToString("N"));
        readonly string file;

        public IniManagerTests()
        {
            // The "sub" folder is never created here, so the first write-through has to create it.
            this.file = Path.Combine(this.dir, "sub", "recentInfo.xml");
        }

        public void Dispose()
        {
            // Tests that only read leave no folder behind, and Directory.Delete throws on a
            // missing one.
            if (Directory.Exists(this.dir))
                Directory.Delete(this.dir, true);
        }

        [Fact]
        public void CachedChangesReachTheFileOnSaveAndKeepOtherSections()
        {
            IniManager app = new IniManager(this.file, true);
            app.SetValue("Hcl", "Option", "MaxRecentFileCount", "value", "5");
            Assert.Equal("5", app.GetValue("Hcl", "Option", "MaxRecentFileCount", "value"));
            // The caching manager answers from memory, but nothing has reached the disk yet.
            Assert.False(File.Exists(this.file));

            // Another app writes its own section meanwhile, straight to the file.
            IniManager other = new IniManager(this.file, false);
            other.SetValue("Hword", "Option", "MaxRecentFileCount", "value", "9");
            // The Hcl value from the caching manager is not visible through the file, which
            // confirms it is still unsaved.
            Assert.Null(other.GetValue("Hcl", "Option", "MaxRecentFileCount", "value"));

            // Saving one section merges it into the file as it stands now, so the Hword value
            // written meanwhile survives (asserted below).
            app.Save("Hcl");

            IniManager reader = new IniManager(this.file, false);
            Assert.Equal("5", reader.GetValue("Hcl", "Option", "MaxRecentFileCount", "value"));
            Assert.Equal("9", reader.GetValue("Hword", "Option", "MaxRecentFileCount", "value"));
        }

        [Fact]
        public void ForcedChangeOfACachingManagerGoesToFileAndCache()
        {
            IniManager app = new IniManager(this.file, true);
            Assert.Null(app.GetValue("Common", "User", "Guid", "value"));

            // The trailing true forces the write to disk even on a caching manager, and the cache
            // is updated as well; a fresh non-caching reader confirms the disk copy.
            app.SetValue("Common", "User", "Guid", "value", "g1", true);

            Assert.Equal("g1", app.GetValue("Common", "User", "Guid", "value"));
            Assert.Equal("g1", new IniManager(this.file, false).GetValue("Common", "User", "Guid", "value"));
        }

        [Fact]
        public void ElementsAreListedReplacedAndCleared()
        {
            IniManager ini = new IniManager(this.file, false);
            ini.AddDatas("Hcl", "QuickSearchs", new System.Collections.Generic.List<string>
            {
                "<QuickSearch value=\"a\" />", "<QuickSearch value=\"b\" />"
            });
            Assert.Equal(2, ini.GetElementCount("Hcl", "QuickSearchs", "QuickSearch"));
            // Indexes start at zero: index 1 is "b", and index 2 is past the end and gives null
            // rather than throwing.
            Assert.Equal("b", ini.GetValue("Hcl", "QuickSearchs", "QuickSearch", 1, "value"));
            Assert.Null(ini.GetValue("Hcl", "QuickSearchs", "QuickSearch", 2, "value"));

            // The two arrays pair attribute names with values, and the single element built from
            // them replaces every existing QuickSearch.
            ini.SetData("Hcl", "QuickSearchs", "QuickSearch", new[] { "value" }, new[] { "c" });
            Assert.Equal(new[] { "<QuickSearch value=\"c\" />" }, ini.GetElements("Hcl", "QuickSearchs", "QuickSearch"));

            ini.SetValue("Hcl", "Tour", "IsShow", "value", "True");
            // Clearing by element name removes those elements but keeps their group; clearing by
            // group keeps sibling groups such as Tour; clearing a section removes everything in
            // it.
            ini.Clear("Hcl", "QuickSearchs", "QuickSearch");
            Assert.Null(ini.GetElements("Hcl", "QuickSearchs", "QuickSearch"));
            Assert.NotNull(ini.GetGroupXml("Hcl", "QuickSearchs"));

            ini.Clear("Hcl", "QuickSearchs");
            Assert.Null(ini.GetGroupXml("Hcl", "QuickSearchs"));
            Assert.Equal("True", ini.GetValue("Hcl", "Tour", "IsShow", "value"));

            ini.Clear("Hcl");
            Assert.Null(ini.GetValue("Hcl", "Tour", "IsShow", "value"));
        }

        [Fact]
        public void MissingOrDamagedFileReadsEmptyAndStartsOver()
        {
            IniManager ini = new IniManager(this.file, false);
            Assert.Null(ini.GetValue("Hcl", "Option", "IsBallonTip", "value"));
            Assert.Null(ini.GetElements("Hcl", "QuickSearchs", "QuickSearch"));
            Assert.False(File.Exists(this.file));

            Directory.CreateDirectory(Path.GetDirectoryName(this.file));
            // A truncated document that cannot be parsed.
            File.WriteAllText(this.file, "<Root><Hcl><Option><IsBallonTip value=\"False\"/>");
            // HasBeenReset is static, so it is set to null before the check and again at the end
            // so no other test sees a leftover value.
            IniManager.HasBeenReset = null;

            // Reading the damaged file gives null and sets the reset flag instead of throwing.
            Assert.Null(ini.GetValue("Hcl", "Option", "IsBallonTip", "value"));
            Assert.True(IniManager.HasBeenReset);

            // The next write starts a new document, which a second manager can read.
            ini.SetValue("Hcl", "Option", "IsBallonTip", "value", "True");
            Assert.Equal("True", new IniManager(this.file, false).GetValue("Hcl", "Option", "IsBallonTip", "value"));
            IniManager.HasBeenReset = null;
        }
    }
}
