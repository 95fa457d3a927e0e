// HConfig110.Tests' Driver, linked here, works HConfig's MainForm
global using MainForm = HConfig.MainForm;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HConfig.Tests
{
    /// <summary>Every test class shares the one seeded suite; the folder goes when they are done.</summary>
    [CollectionDefinition("Suite")]
    public class SuiteCollection : ICollectionFixture<SuiteFolder> { }

    public sealed class SuiteFolder : IDisposable
    {
        public void Dispose()
        {
            if (Directory.Exists(Suite.Root))
                Directory.Delete(Suite.Root, true);
        }
    }

    /// <summary>
    /// A seeded suite in a temporary folder: its own Mono registry (HKLM and HKCU), its own
    /// AppData and install folder. The test process and the HConfig.exe copies it starts share them.
    /// </summary>
    internal static class Suite
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "hconfig-tests-" + Guid.NewGuid().ToString("N"));
        internal static readonly string Home = Path.Combine(Root, "home");
        internal static readonly string AppData = Path.Combine(Home, ".config");
        internal static readonly string MachineStore = Path.Combine(Root, "machine");
        internal static string InstallPath;

        static Suite()
        {
            Directory.CreateDirectory(AppData);
            // HKLM follows MONO_REGISTRY_PATH and AppData follows XDG_CONFIG_HOME; HKCU has no
            // variable, so Mono's cached user store folder is pointed here before first use.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", MachineStore);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Path.Combine(Home, ".mono", "registry"));
        }

        /// <summary>Fresh install: registry, install folder and AppData emptied, then seeded again.</summary>
        internal static void Reset()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\TALRETEC", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\TALRETEC", false);
            foreach (string dir in new[] { Path.Combine(Root, "suite"), Home })
            {
                if (Directory.Exists(dir))
                    foreach (string entry in Directory.GetFileSystemEntries(dir))
                        if (!entry.EndsWith(".mono"))
                        {
                            if (Directory.Exists(entry)) Directory.Delete(entry, true); else File.Delete(entry);
                        }
            }
            Directory.CreateDirectory(AppData);
            InstallPath = InstalledSuite.InstalledSuite.Seed(Path.Combine(Root, "suite"));
            typeof(Utils).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        // The program joins its Windows paths as plain strings; the tests build them the same way.
        internal static string BinXml(string name) => InstallPath + @"HOffice130\bin\" + name;
        internal static string AppDataXml(string name) => AppData + @"\TALRETEC\User\Common\130\" + name;
        internal static string LogFile(string appData) => appData + @"\TALRETEC\User\HConfig\130\HConfigLog.log";

        internal static string XmlValue(string file, string nodePath)
        {
            XmlDocument doc = new XmlDocument();
            using (FileStream stream = File.OpenRead(file))
                doc.Load(stream);
            XmlNode node = doc.SelectSingleNode(nodePath);
            return node?.Attributes["value"]?.Value;
        }

        internal static string RegValue(RegistryKey hive, string subKey, string name)
        {
            using (RegistryKey key = hive.OpenSubKey(subKey))
                return key?.GetValue(name) as string;
        }

        internal static bool RegKeyExists(RegistryKey hive, string subKey)
        {
            using (RegistryKey key = hive.OpenSubKey(subKey))
                return key != null;
        }

        /// <summary>What the started copies printed, for failure messages.</summary>
        internal static readonly System.Text.StringBuilder Output = new System.Text.StringBuilder();

        /// <summary>Starts HConfig.exe under Mono on the seeded suite, with its own AppData folder.</summary>
        internal static Process StartHConfig(string appData, params string[] args) => StartHConfigWith("mono", "HConfig.exe", appData, args);

        /// <summary>Runs HConfig's Main through the Driver (this exe), which performs the steps.</summary>
        internal static Process Drive(string appData, string[] steps, params string[] args) =>
            StartHConfigWith("mono", "HConfig.Tests.exe", appData, steps.Concat(new[] { "--" }).Concat(args).ToArray());

        /// <summary>
        /// Mono lists another Mono process under the name of its runtime binary, so a copy of the
        /// runtime named HConfig makes the started copy show as a running HConfig.
        /// </summary>
        internal static Process StartHConfigListedAsHConfig(string appData)
        {
            string host = Path.Combine(Root, "runtime", "HConfig");
            Directory.CreateDirectory(Path.GetDirectoryName(host));
            string mono = Environment.GetEnvironmentVariable("PATH").Split(':')
                .Select(dir => Path.Combine(dir, "mono")).First(File.Exists);
            File.Copy(mono, host, true);
            return StartHConfigWith(host, "HConfig.exe", appData);
        }

        static Process StartHConfigWith(string host, string program, string appData, params string[] args)
        {
            Directory.CreateDirectory(appData);
            ProcessStartInfo info = new ProcessStartInfo(host)
            {
                Arguments = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + string.Join(" ", args),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = MachineStore;
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = appData;
            Process process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>Waits until the log holds the line part; false on time-out.</summary>
        internal static bool WaitForLog(string appData, string part, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (ReadLog(appData).Contains(part))
                    return true;
                Thread.Sleep(200);
            }
            return false;
        }

        internal static string ReadLog(string appData)
        {
            string file = LogFile(appData);
            if (!File.Exists(file))
                return "";
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        internal static void Stop(Process process)
        {
            if (process == null)
                return;
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(10000);
            }
            process.Dispose();
        }

        internal static object Get(object target, string field) =>
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        internal static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }
}
