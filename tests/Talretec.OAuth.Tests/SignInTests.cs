/*
 * Runs OAuthMain's whole authorization flow for several providers against the local provider stub,
 * then checks either the token it returns or the abort path. The static constructor sets up the
 * private registry once, each instance starts the providers with a key and secret, and Dispose
 * stops them and deletes Root. Client hands OAuthMain keys that match the stub's, unless a test
 * changes Secret. The assembly attribute makes test collections run one at a time.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using OAuthProvidersStub;
using Talretec.OAuth;
using Talretec.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talretec.OAuth.Tests
{
    /// <summary>
    /// Sign-in through OAuthMain against the provider stand-in: a private Mono registry points the
    /// providers at the stand-in (HKCU ...\Shared\OAuth "Server") and names the stand-in exe as the
    /// browser (HKLM App Paths), which follows the sign-in page's redirect to OAuthMain's listener.
    /// </summary>
    public sealed class SignInTests : IDisposable
    {
        private static readonly string Root;
        /// <summary>
        /// The key and secret given here must match what Client returns, or the stub refuses the
        /// code exchange.
        /// </summary>
        private readonly OAuthProviders providers = SignInSetup.StartProviders("app-key", "app-secret");

        private sealed class Client : ITalretecOAuthClient
        {
            /// <summary>
            /// This is a field rather than a constant so the refusal test can supply a secret that
            /// does not match.
            /// </summary>
            internal string Secret = "app-secret";
            public string GetPrimary() { return "app-key"; }
            public string GetSecondary() { return Secret; }
            public string GetLow() { return "YOUR_LOW_KEY"; }
        }

        /// <summary>
        /// Runs once, before the first test of the class.
        /// </summary>
        static SignInTests()
        {
            Root = SignInSetup.UsePrivateRegistry("oauth-tests-");
        }

        public void Dispose()
        {
            providers.Dispose();
            Directory.Delete(Root, true);
        }

        [Theory]
        [InlineData("Google")]
        [InlineData("TFC")]
        [InlineData("Dropbox")]
        [InlineData("Yandex")]
        [InlineData("TalretecSpace")]
        public async Task SignInReturnsTheTokenForTheCode(string service)
        {
            using (OAuthMain oauth = new OAuthMain())
            {
                oauth.SetService(service);
                oauth.SetClient(new Client());
                // RunAuthorization blocks, so it runs on the thread pool. A 30-second Task.Delay
                // races it, so a stalled sign-in does not hang the test.
                Task<bool> run = Task.Run(() => oauth.RunAuthorization());
                if (await Task.WhenAny(run, Task.Delay(30000)) != run)
                    oauth.Abort(); // fail within seconds instead of the code's five-minute wait

                Assert.True(await run);

                ITokenInfo token = oauth.GetToken();
                Assert.Equal(MessageCode.OK, oauth.GetErrorCode());
                Assert.Equal(service, oauth.GetProvider());
                Assert.StartsWith("access-", token.AccessToken);
                // The stub's two tokens share a suffix: Substring(7) drops "access-", so
                // "access-abc" pairs with "refresh-abc".
                Assert.Equal("refresh-" + token.AccessToken.Substring(7), token.RefreshToken);
                Assert.Equal(3600, token.ExpiresInSeconds);
            }
        }

        [Fact]
        public async Task RefusedCodeLeavesNoTokenUntilAbort()
        {
            using (OAuthMain oauth = new OAuthMain())
            {
                oauth.SetService("Dropbox");
                oauth.SetClient(new Client { Secret = "wrong" });
                Task<bool> run = Task.Run(() => oauth.RunAuthorization());
                // Polls every 100 ms, up to 300 times (about 30 seconds), until the stub counts a
                // refused exchange or the run ends on its own.
                for (int i = 0; i < 300 && providers.Refused == 0 && !run.IsCompleted; i++)
                    await Task.Delay(100);
                oauth.Abort();

                // After Abort, RunAuthorization returns false, the error code is Abort, and the
                // access token is an empty string.
                Assert.False(await run);
                Assert.Equal(MessageCode.Abort, oauth.GetErrorCode());
                Assert.Equal("", oauth.GetAccessToken());
            }
        }
    }
}
