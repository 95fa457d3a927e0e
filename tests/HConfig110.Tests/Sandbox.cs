/*
 * Gives each test a throwaway machine under a temporary folder. It writes Mono registry keys and
 * XML settings files directly to disk, then starts either the program or the Driver under mono,
 * with environment variables that point at these folders. The run blocks until the child ends, and
 * its exit and combined output come back as a Result. A test creates the Sandbox, seeds it, runs
 * the child, inspects the files, keys and output, and then disposes it, which removes the whole
 * tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace HConfig110.Tests
{
    /// <summary>
    /// A temporary machine for one test: a home folder (per-user Mono registry, application data),
    /// a machine registry (MONO_REGISTRY_PATH, which holds HKLM and HKCR), an installed suite
    /// folder and a temp folder. The program runs in a child process pointed at it, with
    /// MONO_IOMAP=all so that its Windows paths reach these folders. Keys are read and written in
    /// Mono's registry files, which hold one folder per key (lower case) with its values in
    /// values.xml.
    /// </summary>
    internal sealed class Sandbox : IDisposable
    {
        /// <summary>
        /// These hive names become folder names in KeyDir with their case unchanged, so HKLM keys
        /// live under Reg/LocalMachine/.
        /// </summary>
        internal const string HKLM = "LocalMachine", HKCU = "CurrentUser", HKCR = "ClassesRoot";
        internal const string InstallInfo = @"Software\TALRETEC\Shared\Install Information";
        internal const string TalretecUpdate = @"Software\TALRETEC\Shared\TalretecUpdate";
        internal const string Ftp = @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\ftp";

        /// <summary>
        /// Root ends in a fresh GUID, so two sandboxes never share folders.
        /// </summary>
        internal readonly string Root, Home, Reg, Suite, Bin, Tmp;
        /// <summary>
        /// The last child started is kept so that Dispose can kill it if it is still running.
        /// </summary>
        private Process child;

        internal Sandbox()
        {
            Root = Path.Combine(Path.GetTempPath(), "hconfig110-tests-" + Guid.NewGuid().ToString("N"));
            Home = Path.Combine(Root, "home");
            Reg = Path.Combine(Root, "reg");
            Suite = Path.Combine(Root, "suite");
            Bin = Path.Combine(Suite, "HOffice110", "bin");
            Tmp = Path.Combine(Root, "tmp");
            // Bin has to exist before SeedSuite writes its XML files, and the TalretecUtils folder
            // before SeedUpdateFile writes update.cfg.
            foreach (string dir in new[] { Home, Reg, Bin, Path.Combine(Suite, "TalretecUtils"), Tmp })
                Directory.CreateDirectory(dir);
        }

        internal string AppData => Path.Combine(Home, ".config");
        internal string UserOptionInfo => Path.Combine(AppData, "TALRETEC", "User", "Common", "110", "optionInfo.xml");
        internal string UserThemeInfo => Path.Combine(AppData, "TALRETEC", "User", "Common", "110", "themeInfo.xml");
        internal string BinOptionInfo => Path.Combine(Bin, "optionInfo.xml");
        internal string BinThemeInfo => Path.Combine(Bin, "themeInfo.xml");
        internal string LogText => ReadOrEmpty(Path.Combine(AppData, "TALRETEC", "User", "HConfig", "110", "HConfigLog.log"));

        /// <summary>The keys and folders an installed suite leaves, with the given products.</summary>
        internal void SeedSuite(params string[] products)
        {
            CreateKey(HKLM, InstallInfo);
            // The install path is stored with a trailing slash, for example <Root>/suite/.
            SetValue(HKLM, InstallInfo + @"\HOffice110", "Path", Suite + "/");
            foreach (string product in products)
                CreateKey(HKLM, InstallInfo + @"\" + product);
            File.WriteAllText(BinOptionInfo, "<root><Common><OptionInfo><TFOffice value=\"0\" /></OptionInfo></Common></root>");
            File.WriteAllText(BinThemeInfo, "<root><Default><ThemeInfo><CultureName value=\"en-US\" /></ThemeInfo></Default></root>");
        }

        /// <summary>The automatic update file whose presence brings the Update tab.</summary>
        internal void SeedUpdateFile()
        {
            string file = Path.Combine(Suite, "TalretecUtils", "update.cfg");
            File.WriteAllText(file, "");
            // The registry value holds the full path of the empty file written just above.
            SetValue(HKLM, TalretecUpdate + @"\TalretecUtils_2020\TalretecUpdate", "FilePath", file);
        }

        private string KeyDir(string hive, string key)
        {
            // HKCU goes to the home folder's .mono/registry and every other hive to Reg. For
            // example, KeyDir(HKLM, @"Software\TALRETEC\Shared") gives
            // <Reg>/LocalMachine/software/talretec/shared.
            string store = hive == HKCU ? Path.Combine(Home, ".mono", "registry") : Reg;
            return Path.Combine(new[] { store, hive }.Concat(key.ToLowerInvariant().Split('\\')).ToArray());
        }

        internal void CreateKey(string hive, string key) => Directory.CreateDirectory(KeyDir(hive, key));

        internal bool KeyExists(string hive, string key) => Directory.Exists(KeyDir(hive, key));

        internal void SetValue(string hive, string key, string name, object value)
        {
            string dir = KeyDir(hive, key);
            Directory.CreateDirectory(dir);
            XmlDocument doc = LoadValues(dir);
            // An existing value element with this name is reused, so setting a value twice changes
            // it instead of adding a second element.
            XmlElement element = (XmlElement)doc.DocumentElement.SelectSingleNode("value[@name='" + name + "']");
            if (element == null)
            {
                element = doc.CreateElement("value");
                element.SetAttribute("name", name);
                doc.DocumentElement.AppendChild(element);
            }
            // Only int values are typed "int"; anything else is written as "string", with ToString
            // as its text.
            element.SetAttribute("type", value is int ? "int" : "string");
            element.InnerText = value.ToString();
            doc.Save(Path.Combine(dir, "values.xml"));
        }

        /// <summary>The value's text, or null when the key or value is missing.</summary>
        internal string GetValue(string hive, string key, string name)
        {
            // A missing key returns null without creating its folder.
            string dir = KeyDir(hive, key);
            if (!Directory.Exists(dir))
                return null;
            XmlNode element = LoadValues(dir).DocumentElement.SelectSingleNode("value[@name='" + name + "']");
            return element?.InnerText;
        }

        /// <summary>
        /// A key folder with no values.xml loads as an empty &lt;values /&gt; root, so SetValue can
        /// append to it and GetValue finds nothing.
        /// </summary>
        private static XmlDocument LoadValues(string dir)
        {
            XmlDocument doc = new XmlDocument();
            string file = Path.Combine(dir, "values.xml");
            if (File.Exists(file))
                doc.Load(file);
            else
                doc.LoadXml("<values />");
            return doc;
        }

        /// <summary>The "value" attribute of a node in an XML settings file, or null.</summary>
        internal static string XmlValue(string file, string nodePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // This returns null when the node is missing or is not an element, and an empty string
            // when the element has no value attribute.
            return (doc.SelectSingleNode(nodePath) as XmlElement)?.GetAttribute("value");
        }

        internal static bool XmlHasNode(string file, string nodePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.SelectSingleNode(nodePath) != null;
        }

        /// <summary>Runs HConfig110.exe itself with the arguments.</summary>
        internal Result RunProgram(params string[] args) => Start(PathOf(typeof(MainForm)), args);

        /// <summary>Runs HConfig110's Main through the Driver, which performs the steps.</summary>
        internal Result Drive(string[] steps, params string[] args) =>
            Start(PathOf(typeof(Driver)), steps.Concat(new[] { "--" }).Concat(args).ToArray());

        // CodeBase, not Location: the test runner may load the assemblies from shadow copies.
        private static string PathOf(Type type) => new Uri(type.Assembly.CodeBase).LocalPath;

        private Result Start(string exe, string[] args)
        {
            // Every argument, the exe path included, is quoted and joined with spaces.
            ProcessStartInfo info = new ProcessStartInfo("mono")
            {
                Arguments = string.Join(" ", new[] { exe }.Concat(args).Select(Quote)),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // HOME carries both the per-user registry and .config.
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Reg;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["TMPDIR"] = Tmp;
            // With XDG_CONFIG_HOME removed, Mono's application data folder falls back to
            // HOME/.config, which is the AppData property.
            info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");

            child = Process.Start(info);
            StringBuilder output = new StringBuilder();
            child.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            child.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            child.BeginOutputReadLine();
            child.BeginErrorReadLine();
            // The child gets 60 seconds. After a time-out it is killed, Exited is false and
            // ExitCode is -1.
            bool exited = child.WaitForExit(60000);
            if (!exited)
                child.Kill();
            // WaitForExit without a time-out also waits for the redirected streams to close, so
            // the output is complete.
            child.WaitForExit();
            // The lock matches the one in the handlers, which append from other threads.
            lock (output)
                return new Result(exited, exited ? child.ExitCode : -1, output.ToString());
        }

        /// <summary>
        /// Backslashes are doubled and quotes escaped, so a\b"c becomes "a\\b\"c".
        /// </summary>
        private static string Quote(string arg) => "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        private static string ReadOrEmpty(string file) => File.Exists(file) ? File.ReadAllText(file) : "";

        public void Dispose()
        {
            if (child != null && !child.HasExited)
                child.Kill();
            // The folder is deleted recursively only after any running child has been killed.
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// ToString gives the exit state followed by the output, for use in assertion messages.
        /// </summary>
        internal sealed class Result
        {
            internal readonly bool Exited;
            internal readonly int ExitCode;
            internal readonly string Output;

            internal Result(bool exited, int exitCode, string output)
            {
                Exited = exited;
                ExitCode = exitCode;
                Output = output;
            }

            public override string ToString() => "exited=" + Exited + " code=" + ExitCode + "\n" + Output;
        }
    }
}
