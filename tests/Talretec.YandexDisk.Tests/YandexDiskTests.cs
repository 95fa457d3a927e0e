/*
 * Runs the Yandex Disk client against a local server that serves a temporary folder, through a
 * private registry shared by every test. Each constructor builds a fresh folder holding "docs" and
 * "a.txt" ("alpha"), starts a server on it, writes the server's URL to the registry, deletes any
 * stored token and only then creates main, so main starts with no sign-in. OpenWithStoredToken
 * signs in through a second instance, and main finds the token in the registry. The registry is
 * shared state, which is why the assembly runs its tests one at a time.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using OAuthProvidersStub;
using Talretec.Tests;
using Xunit;
using YandexDiskServerStub;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talretec.YandexDisk.Tests
{
    /// <summary>
    /// Against stubs/YandexDiskServer (HKCU ...\Shared\YandexDisk "Server") and stubs/OAuthProviders
    /// (HKCU ...\Shared\OAuth "Server", the stand-in exe as the browser in HKLM App Paths), in a
    /// private Mono registry. The transfer dialog takes its title from WPF resources, which Mono
    /// lacks, so only the transfers' refusals run here.
    /// </summary>
    public sealed class YandexDiskTests : IDisposable
    {
        /// <summary>
        /// Deleted in each constructor so no test sees a token stored by an earlier one; Close
        /// removes it too.
        /// </summary>
        private const string StorageKey = @"SOFTWARE\TALRETEC\Shared\Storage\YandexDisk";
        /// <summary>
        /// Client paths start with this root, and the part after it names the item in the disk
        /// folder: Root + "/docs" has the path "/docs".
        /// </summary>
        private const string Root = "https://disk.yandex.com/client/disk";
        private readonly string root;
        private readonly string disk;
        private readonly YandexDiskServer server;
        private readonly YandexDiskMain main;

        static YandexDiskTests()
        {
            // A static constructor runs once, before the first instance, so every test in the
            // class uses this one registry.
            SignInSetup.UsePrivateRegistry("yandex-registry-");
        }

        public YandexDiskTests()
        {
            // A unique folder per test, removed in Dispose.
            root = Path.Combine(Path.GetTempPath(), "YandexDiskTests_" + Guid.NewGuid().ToString("N"));
            disk = Path.Combine(root, "disk");
            Directory.CreateDirectory(Path.Combine(disk, "docs"));
            File.WriteAllText(Path.Combine(disk, "a.txt"), "alpha");
            server = new YandexDiskServer(disk);
            server.Start();
            // Written per test because each test starts its own server.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\TALRETEC\Shared\YandexDisk"))
                key.SetValue("Server", server.Url);
            Registry.CurrentUser.DeleteSubKeyTree(StorageKey, false);
            main = new YandexDiskMain();
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(root, true);
        }

        // A token the provider issued to another instance's sign-in; main picks it up from the registry.
        private ITalretecYandexDiskCurrent OpenWithStoredToken()
        {
            // The providers are disposed right after sign-in, so main must work from the stored
            // token alone.
            using (SignInSetup.StartProviders("YOUR_APP_KEY", "YOUR_APP_SECRET"))
                Assert.True(new YandexDiskMain().Open());
            Assert.True(main.IsOpen());
            return main.GetCurrent();
        }

        [Fact]
        public void SignInStoresTokenEncryptedNewInstanceReloadsItCloseRemovesIt()
        {
            using (SignInSetup.StartProviders("YOUR_APP_KEY", "YOUR_APP_SECRET"))
                Assert.True(main.Open());

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StorageKey))
            {
                // The registry holds bytes without the plain "access-" or "refresh-" text, while
                // Token.Init reads the values back in plain form.
                Assert.DoesNotContain("access-", Encoding.UTF8.GetString((byte[])key.GetValue("Token")));
                Assert.DoesNotContain("refresh-", Encoding.UTF8.GetString((byte[])key.GetValue("Refresh")));
            }
            Token stored = new Token();
            stored.Init();
            Assert.StartsWith("access-", stored.AccessToken);
            // The refresh token shares the access token's suffix after its seven-character prefix:
            // "access-xyz" goes with "refresh-xyz".
            Assert.Equal("refresh-" + stored.AccessToken.Substring(7), stored.RefreshToken);
            Assert.Equal(3600, stored.ExpiresInSeconds);

            YandexDiskMain other = new YandexDiskMain();
            Assert.True(other.IsOpen());
            // Close on one instance deletes the key, and the other instance then reports closed,
            // so the open state is read from the registry.
            main.Close();
            Assert.Null(Registry.CurrentUser.OpenSubKey(StorageKey));
            Assert.False(other.IsOpen());
        }

        [Fact]
        public void MadeUpTokenIsRefused()
        {
            // The server never issued this token. main counts as open because a token is stored,
            // but each request is refused: zero items, and CreateFolder returns false.
            new Token { AccessToken = "made-up" }.SetToken();
            Assert.True(main.IsOpen());
            Assert.Equal(0, main.GetCurrent().GetItemCount());
            Assert.False(main.GetCurrent().CreateFolder(Root + "/new"));
            Assert.False(Directory.Exists(Path.Combine(disk, "new")));
        }

        [Fact]
        public void BrowsesFoldersPageByPage()
        {
            for (int i = 0; i < 21; i++)
                File.WriteAllText(Path.Combine(disk, "docs", "f" + i + ".txt"), "x");
            ITalretecYandexDiskCurrent current = OpenWithStoredToken();

            // The root holds two items, a.txt and docs; GetItemCount on docs later reports all 21
            // files.
            Assert.Equal(2, current.GetItemCount());
            Assert.True(current.GetItemFromPath(Root + "/a.txt").IsFile());
            Assert.Equal(5, current.GetItemFromPath(Root + "/a.txt").GetSize());

            Assert.Equal("/docs", current.SetCurrentPath(Root + "/docs").GetPath());
            // A trailing slash still matches the current path.
            Assert.True(current.IsCurrnetPath(Root + "/docs/"));
            Assert.Equal(21, current.GetItemCount());
        }

        [Theory]
        [InlineData("new", true)]
        [InlineData("docs", false)]
        public void CreatesFolderOrDeletesItemOnce(string name, bool create)
        {
            ITalretecYandexDiskCurrent current = OpenWithStoredToken();
            Func<bool> run = () => create ? current.CreateFolder(Root + "/" + name) : current.Delete(Root + "/" + name);
            Assert.True(run());
            Assert.Equal(create, Directory.Exists(Path.Combine(disk, name)));
            // The same call fails a second time, because the folder now exists or the item is
            // already gone.
            Assert.False(run());
        }

        [Fact]
        public void RenamesItemInItsFolder()
        {
            ITalretecYandexDiskCurrent current = OpenWithStoredToken();
            Assert.True(current.Rename(Root + "/a.txt", "b.txt"));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(disk, "b.txt")));
            Assert.NotNull(current.GetItemFromPath(Root + "/b.txt"));
            // After the rename the old name no longer exists.
            Assert.False(current.Rename(Root + "/a.txt", "c.txt"));
        }

        [Fact]
        public void TransfersRefusedByTheServiceReturnFalse()
        {
            OpenWithStoredToken();
            Token token = new Token();
            token.Init();
            FileTransfer transfer = new FileTransfer(token, null);
            string local = Path.Combine(root, "a.txt");
            File.WriteAllText(local, "local");

            // The server refuses both transfers, and its copy of a.txt keeps "alpha".
            Assert.False(transfer.Upload(local, null, Root + "/a.txt", false));
            Assert.False(transfer.Download(Root + "/none.txt", local, true));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(disk, "a.txt")));
        }
    }
}
