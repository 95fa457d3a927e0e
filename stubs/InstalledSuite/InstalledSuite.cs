// Stand-in for an installed suite (versions 13.0 and 11.0), for HConfig and HConfig110: it seeds the
// registry keys, folders and setting files that the suite's installer leaves behind. Under Mono the
// registry is file-backed: HKLM lives in MONO_REGISTRY_PATH (else /etc/mono/registry), HKCU in
// ~/.mono/registry.
using System;
using System.IO;
using Microsoft.Win32;

namespace InstalledSuite
{
    public static class InstalledSuite
    {
        const string InstallInformation = @"Software\TALRETEC\Shared\Install Information";
        const string TalretecUpdate = @"Software\TALRETEC\Shared\TalretecUpdate";
        const string ShellFolders = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";

        const string OptionInfo =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<root>
  <Common>
    <OptionInfo>
      <TFOffice value=""0"" />
    </OptionInfo>
  </Common>
</root>
";

        const string ThemeInfo =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<root>
  <Default><ThemeInfo><CultureName value=""ko-KR"" /></ThemeInfo></Default>
  <Hwp><ThemeInfo><CultureName value=""ko-KR"" /><UxXmlName value=""Drameza2016"" /></ThemeInfo></Hwp>
  <HCell><ThemeInfo><CultureName value=""ko-KR"" /><UxXmlName value=""Drameza2016"" /></ThemeInfo></HCell>
  <MelvaNor><ThemeInfo><CultureName value=""ko-KR"" /><UxXmlName value=""Drameza2016"" /></ThemeInfo></MelvaNor>
  <Hword><ThemeInfo><CultureName value=""ko-KR"" /><UxXmlName value=""Drameza2016"" /></ThemeInfo></Hword>
</root>
";

        /// <summary>Usage: InstalledSuite.exe [install folder] (default ~/TalretecSuite).</summary>
        public static void Main(string[] args)
        {
            string root = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TalretecSuite");
            Console.WriteLine("Installed suite seeded at " + Seed(root));
        }

        /// <summary>
        /// Writes the install keys of both versions, pointing at <paramref name="root"/>, and lays out
        /// the folders and files that the programs look for there. Returns the install path as stored.
        /// </summary>
        public static string Seed(string root)
        {
            // The programs join the stored path and their sub-paths ("HOffice130\bin\") as plain
            // strings, so the path keeps its trailing separator and the sub-paths are built the same way.
            string installPath = root.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(installPath);
            Directory.CreateDirectory(installPath + @"TalretecUtils\");

            RegistryKey hklm = Registry.LocalMachine;
            hklm.CreateSubKey(InstallInformation).Close();

            foreach (string version in new[] { "130", "110" })
            {
                SetValue(hklm, InstallInformation + @"\HOffice" + version, "Path", installPath);
                foreach (string app in new[] { "Hwp", "Hword", "HCell", "MelvaNor" })
                {
                    hklm.CreateSubKey(InstallInformation + @"\" + app + version).Close();
                }

                string binPath = installPath + @"HOffice" + version + @"\bin\";
                Directory.CreateDirectory(binPath);
                File.WriteAllText(binPath + "optionInfo.xml", OptionInfo);
                File.WriteAllText(binPath + "themeInfo.xml", ThemeInfo);
            }
            hklm.CreateSubKey(InstallInformation + @"\Hpdf130").Close();

            // The auto-update program: its registered file keeps the Update tab.
            string updateFile = installPath + @"TalretecUtils\TalretecUpdate.exe";
            File.WriteAllText(updateFile, "");
            SetValue(hklm, TalretecUpdate + @"\TalretecUtils_2024\TalretecUpdate", "FilePath", updateFile);
            SetValue(hklm, TalretecUpdate + @"\TalretecUtils_2020\TalretecUpdate", "FilePath", updateFile);
            SetValue(hklm, TalretecUpdate, "Protocol", "tcp");
            SetValue(hklm, TalretecUpdate, "DownloadPath", personal);

            SetValue(hklm, ShellFolders, "Common Documents", personal);
            SetValue(Registry.CurrentUser, ShellFolders, "Personal", personal);

            return installPath;
        }

        static void SetValue(RegistryKey hive, string subKey, string name, string value)
        {
            using (RegistryKey key = hive.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
        }
    }
}
