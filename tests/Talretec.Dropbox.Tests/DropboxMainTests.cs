using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrineVo;
using Microsoft.Win32;
using OAuthProvidersStub;
using Talretec.Tests;
using Talretec.Vfs.DropboxWrap;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talretec.Dropbox.Tests
{
    /// <summary>
    /// Against stubs/Dropbox.Api (DROPBOX_STUB_ROOT is the folder that stands for the cloud) and
    /// stubs/OAuthProviders: a private Mono registry points the providers at the stand-in (HKCU
    /// ...\Shared\OAuth "Server") and names the stand-in exe as the browser (HKLM App Paths).
    /// </summary>
    public sealed class DropboxMainTests : IDisposable
    {
        /// <summary>
        /// Registry key where the plug-in keeps its Token and Hash values; tests check that it is
        /// absent to prove a sign-out or a refusal stored nothing.
        /// </summary>
        private const string StorageKey = @"SOFTWARE\TALRETEC\Shared\Storage\Dropbox";
        private readonly string root;
        private readonly string cloud;
        private readonly DropboxMain main;

        static DropboxMainTests()
        {
            // Runs before any instance constructor, so every DropboxMain made in this class reads
            // and writes the private registry.
            SignInSetup.UsePrivateRegistry("dropbox-registry-");
        }

        public DropboxMainTests()
        {
            // A unique root per test keeps a failed test's leftovers from affecting the next one;
            // Dispose deletes the whole tree.
            root = Path.Combine(Path.GetTempPath(), "DropboxTests_" + Guid.NewGuid().ToString("N"));
            cloud = Path.Combine(root, "cloud");
            Directory.CreateDirectory(Path.Combine(cloud, "docs"));
            File.WriteAllText(Path.Combine(cloud, "a.txt"), "alpha");
            Environment.SetEnvironmentVariable("DROPBOX_STUB_ROOT", cloud);
            // The registry root is shared by all tests in the class, so a token from an earlier
            // test is removed here; passing false avoids an exception when the key is missing.
            Registry.CurrentUser.DeleteSubKeyTree(StorageKey, false);
            main = new DropboxMain();
        }

        public void Dispose()
        {
            main.Dispose();
            Directory.Delete(root, true);
        }

        // A token the provider issued to another instance's sign-in; main picks it up from the registry.
        private void OpenWithStoredToken()
        {
            using (DropboxMain other = new DropboxMain())
            using (SignInSetup.StartProviders("YOUR_APP_KEY", "YOUR_APP_SECRET"))
                Assert.True(other.Open());
            Assert.True(main.IsOpen());
            main.GetCurrent().SetCurrentPath("/");
        }

        [Fact]
        public void SignInStoresTokenEncryptedNewInstanceReloadsItCloseRemovesIt()
        {
            using (SignInSetup.StartProviders("YOUR_APP_KEY", "YOUR_APP_SECRET"))
                Assert.True(main.Open());
            Assert.True(main.IsOpen());
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StorageKey))
            {
                // The token is stored as bytes; the check is that the text "access-" does not
                // appear in the stored bytes.
                string stored = Encoding.UTF8.GetString((byte[])key.GetValue("Token"));
                Assert.DoesNotContain("access-", stored);
                Assert.NotEmpty((string)key.GetValue("Hash"));
            }
            using (DropboxMain other = new DropboxMain())
            {
                Assert.True(other.IsOpen());
                Assert.Contains("@", other.GetAccountEMail());
            }
            // Closing the other instance dropped the shared client; the stored token opens main again.
            Assert.False(main.IsOpen());
            // The providers are no longer running, so this Open can only succeed from the stored
            // token.
            Assert.True(main.Open());
            Assert.True(main.IsOpen());

            main.Close();
            // Close removes the whole key, not just its values, so a new instance starts signed
            // out.
            Assert.Null(Registry.CurrentUser.OpenSubKey(StorageKey));
            using (DropboxMain other = new DropboxMain())
                Assert.False(other.IsOpen());
        }

        // A sign-out in another window removes the stored token; this instance can sign in again.
        [Fact]
        public void SignsInAgainAfterSignOutElsewhere()
        {
            // SetValidProduct accepts a made-up token here; the test then relies on the other
            // instance's Close deleting the key to leave main closed.
            Assert.True(main.SetValidProduct("made-up"));
            using (DropboxMain other = new DropboxMain())
                other.Close();
            Assert.False(main.IsOpen());

            using (SignInSetup.StartProviders("YOUR_APP_KEY", "YOUR_APP_SECRET"))
                Assert.True(main.Open());
            Assert.True(main.IsOpen());
            Assert.NotNull(main.GetCurrent());
        }

        [Fact]
        public void MadeUpTokenIsRefusedAndDropped()
        {
            using (DropboxMain other = new DropboxMain())
                Assert.True(other.SetValidProduct("made-up"));
            Assert.True(main.IsOpen());
            main.GetCurrent().SetCurrentPath("/");
            Assert.Equal(0, main.GetCurrent().GetItemCount());
            Assert.False(main.IsExist("/a.txt"));

            // After the refusal the account e-mail is an empty string and the stored key has been
            // deleted.
            Assert.Equal("", main.GetAccountEMail());
            Assert.Null(Registry.CurrentUser.OpenSubKey(StorageKey));
        }

        // The apps' cloud sign-in (CloudServiceUtil.SignInCloudService, HCellViewer's cloud dialogs)
        // asks the native utility's session, whose stand-in makes this plug-in from the program folder.
        [Fact]
        public void UtilitySessionSignsInThroughThePlugIn()
        {
            using (TalretecCloudServiceUtilProxy cloud = new TalretecCloudServiceUtilProxy(CloudServiceType.Dropbox))
            {
                Assert.True(cloud.InitProtocolModule());
                // No token is stored yet, so there is no session to find.
                Assert.False(cloud.FindSession());
                using (SignInSetup.StartProviders("YOUR_APP_KEY", "YOUR_APP_SECRET"))
                    Assert.True(cloud.CreateSession());
                // A separate proxy finds the session, which shows the session comes from shared
                // storage rather than from this proxy object.
                Assert.True(new TalretecCloudServiceUtilProxy(CloudServiceType.Dropbox).FindSession());
                Assert.True(cloud.IsExistItem(main.GetRootURL() + "/docs"));
                Assert.False(cloud.IsExistItem(main.GetRootURL() + "/none.txt"));
                Assert.Contains("@", cloud.GetAccountId());

                cloud.Logout();
                Assert.False(cloud.FindSession());
            }
            Assert.Null(Registry.CurrentUser.OpenSubKey(StorageKey));
            // No providers are running at this point and the type is Google Drive, so
            // CreateSession must return false.
            using (TalretecCloudServiceUtilProxy google = new TalretecCloudServiceUtilProxy(CloudServiceType.GoogleDrive))
                Assert.False(google.CreateSession());
        }

        [Fact]
        public void AbortedSignInStoresNothing()
        {
            using (OAuthProviders refusing = SignInSetup.StartProviders("YOUR_APP_KEY", "other-secret"))
            {
                Task<bool> open = Task.Run(() => main.Open());
                while (refusing.Refused == 0 && !open.IsCompleted)
                    Thread.Sleep(100);
                main.Abort();

                Assert.False(open.Result);
                Assert.False(main.IsOpen());
                Assert.Null(Registry.CurrentUser.OpenSubKey(StorageKey));
            }
        }

        [Fact]
        public void BrowsesFoldersAndItems()
        {
            OpenWithStoredToken();
            ITalretecDropboxCurrent current = main.GetCurrent();
            // Counts docs and a.txt.
            Assert.Equal(2, current.GetItemCount());
            Assert.True(current.GetItemFromPath(main.GetRootURL() + "/a.txt").IsFile());
            // A path without the root URL works too; 5 is the byte length of "alpha".
            Assert.Equal(5, current.GetItemFromPath("/a.txt").GetSize());

            // Both the root-URL prefix and the trailing slash are stripped, so the current path is
            // reported as "/docs".
            Assert.Equal("/docs", current.SetCurrentPath(main.GetRootURL() + "/docs/").GetPath());
            Assert.Equal(0, current.GetItemCount());
            // Setting a folder that does not exist returns null instead of a current object.
            Assert.Null(current.SetCurrentPath("/missing"));
        }

        [Fact]
        public void CreatesFolder()
        {
            OpenWithStoredToken();
            Assert.True(main.GetCurrent().CreateFolder("/new"));
            Assert.True(Directory.Exists(Path.Combine(cloud, "new")));
            // A second create of the same folder fails because it already exists.
            Assert.False(main.GetCurrent().CreateFolder("/new"));
        }

        [Fact]
        public void RenamesItem()
        {
            OpenWithStoredToken();
            Assert.True(main.GetCurrent().Rename("/a.txt", "/b.txt"));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(cloud, "b.txt")));
            Assert.NotNull(main.GetCurrent().GetItemFromPath("/b.txt"));
            // a.txt is gone after the rename, so renaming it again fails.
            Assert.False(main.GetCurrent().Rename("/a.txt", "/c.txt"));
        }

        [Fact]
        public void DeletesItem()
        {
            OpenWithStoredToken();
            Assert.True(main.GetCurrent().Delete("/docs"));
            Assert.False(Directory.Exists(Path.Combine(cloud, "docs")));
            // Only a.txt is left at the root.
            Assert.Equal(1, main.GetCurrent().GetItemCount());
            Assert.False(main.GetCurrent().Delete("/docs"));
        }

        [Fact]
        public void UploadsFile()
        {
            OpenWithStoredToken();
            string local = Path.Combine(root, "up.txt");
            File.WriteAllText(local, "uploaded");
            Assert.True(main.GetFileTransfer().Upload(local, "/docs/up.txt", false));
            Assert.Equal("uploaded", File.ReadAllText(Path.Combine(cloud, "docs", "up.txt")));
            // Overwrite is false and the target now exists, so the second upload is refused.
            Assert.False(main.GetFileTransfer().Upload(local, "/docs/up.txt", false));
        }

        [Fact]
        public void DownloadsFile()
        {
            OpenWithStoredToken();
            string local = Path.Combine(root, "down", "a.txt");
            // The down folder does not exist yet; the download succeeds anyway.
            Assert.True(main.GetFileTransfer().Download("/a.txt", local, false));
            Assert.Equal("alpha", File.ReadAllText(local));
            Assert.False(main.GetFileTransfer().Download("/a.txt", local, false));
            // A missing remote file fails even when overwrite is allowed.
            Assert.False(main.GetFileTransfer().Download("/none.txt", Path.Combine(root, "none.txt"), true));
        }

        // Overwriting keeps the local file until the download has succeeded.
        [Fact]
        public void FailedOverwritingDownloadKeepsTheLocalFile()
        {
            OpenWithStoredToken();
            string local = Path.Combine(root, "mine.txt");
            File.WriteAllText(local, "mine");
            // "/docs" is a folder, so the download fails, and mine.txt must still hold "mine".
            Assert.False(main.GetFileTransfer().Download("/docs", local, true));
            Assert.Equal("mine", File.ReadAllText(local));

            Assert.True(main.GetFileTransfer().Download("/a.txt", local, true));
            Assert.Equal("alpha", File.ReadAllText(local));
            // Directory.GetFiles lists only root's top level, so this proves the overwrite left no
            // temp or partial file next to local.
            Assert.Equal(new[] { local }, Directory.GetFiles(root));
        }

        [Fact]
        public void FilePathWithoutSlashIsNoFolder()
        {
            OpenWithStoredToken();
            // A path lacking the leading slash is not taken as a folder, even though a.txt exists.
            Assert.Null(main.GetCurrent().SetCurrentPath("a.txt"));
        }
    }
}
