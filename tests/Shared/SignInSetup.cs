// Test set-up shared by the tests that sign in through stubs/OAuthProviders (linked into their projects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using OAuthProvidersStub;

namespace Talretec.Tests
{
    internal static class SignInSetup
    {
        /// <summary>Gives Mono's HKLM and HKCU a private folder under the temp folder; returns it.</summary>
        public static string UsePrivateRegistry(string prefix)
        {
            string root = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "machine"));
            typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Path.Combine(root, "user"));
            return root;
        }

        /// <summary>
        /// Starts the providers' stand-in knowing one client, points the providers at it (HKCU ...\Shared\OAuth
        /// "Server") and names its exe, next to the LocalHttp.dll it needs, as the browser (HKLM App Paths).
        /// </summary>
        public static OAuthProviders StartProviders(string clientId, string secret)
        {
            OAuthProviders server = new OAuthProviders(new Dictionary<string, string> { { clientId, secret } });
            server.Start();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\TALRETEC\Shared\OAuth"))
                key.SetValue("Server", server.Url);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe"))
                key.SetValue(null, new Uri(typeof(OAuthProviders).Assembly.CodeBase).LocalPath);
            return server;
        }
    }
}
