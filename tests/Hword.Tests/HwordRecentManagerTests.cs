using System;
using System.IO;
using Talretec.Controls.Manager;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// What the viewer keeps in recentInfo.xml through HwordRecentManager, here on a file of its
    /// own (the manager's engine is left out: Mono cannot load its WPF managers).
    /// </summary>
    public class HwordRecentManagerTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "HwordRecentTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.dir))
                Directory.Delete(this.dir, true);
        }

        /// <summary>
        /// The list of new files made from hyperlinks runs newest first however many are added,
        /// and setting a caption label replaces the one at its index.
        /// </summary>
        [Fact]
        public void NewFilesStayNewestFirstAndALabelIsSetAtItsIndex()
        {
            HwordRecentManager recent = new HwordRecentManager();
            typeof(RecentManager).GetProperty("IniManager").GetSetMethod(true)
                .Invoke(recent, new object[] { new IniManager(Path.Combine(this.dir, "recentInfo.xml")) });

            foreach (string path in new[] { "a.docx", "b.docx", "c.docx" })
                recent.AddExistMakeNewFilePath(path);
            Assert.Equal(new[] { "c.docx", "b.docx", "a.docx" }, recent.GetMakeNewExistFileList());

            recent.AddCaptionLabel("Figure");
            recent.AddCaptionLabel("Table");
            recent.SetCaptionLabel(0, "Chart");
            Assert.Equal(new[] { "Chart", "Table" }, recent.GetCaptionLabelList());
        }
    }
}
