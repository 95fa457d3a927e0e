using System.IO;
using Talretec.Util;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>
    /// The command line a second launch of an app hands to the running copy through a file in the
    /// user's folder (OSUtil, called from each app's Main).
    /// </summary>
    public class SecondLaunchTests : IClassFixture<UserFolders>
    {
        readonly UserFolders folders;

        public SecondLaunchTests(UserFolders folders)
        {
            this.folders = folders;
        }

        /// <summary>
        /// Without the user folder the write fails with the folder's error instead of retrying
        /// without end; with it, an id already taken moves on to the next one, which the running
        /// copy reads back, with a file named relative to the launch's folder made absolute.
        /// </summary>
        [Fact]
        public void CommandLineIsSharedUnderTheNextFreeIdOrFailsWithoutTheUserFolder()
        {
            string[] args = { "/docs/q1.hwp", "한" };
            long id = 7;

            Assert.ThrowsAny<IOException>(() => OSUtil.CreateOpenMemoryMappedFile("HwpViewer", "921", args, ref id));

            string user = Path.Combine(this.folders.Root, "appdata", "TALRETEC", "User");
            UserFolders.Write(Path.Combine(user, "HwpViewer9217"), "taken");
            id = 7;
            OSUtil.CreateOpenMemoryMappedFile("HwpViewer", "921", args, ref id);

            Assert.Equal(8, id);
            Assert.Equal(args, OSUtil.ReadOpenMemoryMappedFile("HwpViewer", "921", 8));

            // A file named relative to the second launch's working directory is shared as its
            // absolute path, since the running copy has a working directory of its own.
            string docs = Path.Combine(this.folders.Root, "docs");
            UserFolders.Write(Path.Combine(docs, "q2.hwp"), "doc");
            string oldDirectory = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(docs);
                OSUtil.CreateOpenMemoryMappedFile("HwpViewer", "921", new[] { "q2.hwp", "/p" }, ref id);
            }
            finally
            {
                Directory.SetCurrentDirectory(oldDirectory);
            }
            Assert.Equal(new[] { Path.Combine(docs, "q2.hwp"), "/p" }, OSUtil.ReadOpenMemoryMappedFile("HwpViewer", "921", id));
        }
    }
}
