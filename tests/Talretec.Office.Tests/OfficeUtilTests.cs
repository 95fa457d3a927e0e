using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Talretec.Office.Util;
using Xunit;

namespace Talretec.Office.Tests
{
    /// <summary>
    /// Gives Mono's HKLM and HKCR (MONO_REGISTRY_PATH) a private temp folder, deleted at the end.
    /// </summary>
    public sealed class PrivateRegistry : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "TalretecOfficeReg_" + Guid.NewGuid().ToString("N"));

        public PrivateRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", this.root);
            typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("machine_store", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, this.root);
        }

        public static void SetCommand(string classKey, string verb, string command)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(string.Format(@"{0}\shell\{1}\command", classKey, verb)))
                key.SetValue(string.Empty, command);
        }

        public void Dispose()
        {
            if (Directory.Exists(this.root))
                Directory.Delete(this.root, true);
        }
    }

    /// <summary>
    /// Which program the system opens a document type with (the shell's association, read from
    /// HKEY_CLASSES_ROOT where the shell library is missing).
    /// </summary>
    public class OfficeUtilTests : IClassFixture<PrivateRegistry>
    {
        static string Query(ASSOCF flags, string assoc, string verb = "open")
        {
            return OfficeUtil.AssocQueryString(flags, ASSOCSTR.EXECUTABLE, assoc, verb);
        }

        /// <summary>
        /// Hcl's "open to edit mode" (OpenToEditModeActor): the editor of ".cell" is found
        /// through the ProgID the extension names, and by that ProgID itself; a version that is
        /// not installed answers an empty string, which the caller tests before the next one.
        /// </summary>
        [Fact]
        public void EditorOfADocumentTypeIsFoundThroughItsProgId()
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(".cell"))
                key.SetValue(string.Empty, "HCell.Document.130");
            PrivateRegistry.SetCommand("HCell.Document.130", "open", "\"/opt/suite/HCell.exe\" \"%1\"");

            Assert.Equal("/opt/suite/HCell.exe", Query(ASSOCF.INIT_NOREMAPCLSID, ".cell"));
            Assert.Equal("/opt/suite/HCell.exe", Query(ASSOCF.INIT_NOREMAPCLSID, "HCell.Document.130"));
            Assert.Equal(string.Empty, Query(ASSOCF.INIT_NOREMAPCLSID, "HCell.Document.120"));
            Assert.Equal(string.Empty, Query(ASSOCF.INIT_NOREMAPCLSID, ".cell", "print"));
        }

        /// <summary>
        /// The program is taken from the verb's command line however it is written: quoted, an
        /// unquoted path with blanks up to ".exe" (HwordUpdater looks for "hword.exe" in it), or
        /// up to the first blank; a program name is looked up under Applications.
        /// </summary>
        [Fact]
        public void ProgramIsTakenFromTheCommandLine()
        {
            PrivateRegistry.SetCommand(".hwdt", "open", @"C:\Program Files\Suite\hword.exe /n ""%1""");
            PrivateRegistry.SetCommand(@"Applications\HShow.exe", "open", "/opt/suite/hshow %1");

            Assert.Equal(@"C:\Program Files\Suite\hword.exe", Query(ASSOCF.INIT_NOREMAPCLSID, ".hwdt"));
            Assert.Equal("/opt/suite/hshow", Query(ASSOCF.ASSOCF_OPEN_BYEXENAME, "HShow.exe"));
            Assert.Equal(string.Empty, Query(ASSOCF.INIT_NOREMAPCLSID, "HShow.exe"));
        }

        /// <summary>
        /// A viewer's own open (HwpFrame, HclFileManager, HwordViewerFrame) hands a file to the
        /// program registered for it only when it is a document of another app of the suite, as
        /// the caller's document kind says: a text or CSV file and one of its own kind stay with
        /// the viewer however the system registers them.
        /// </summary>
        [Fact]
        public void OnlyDocumentsOfTheSuitesOtherAppsAreHandedOver()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TalretecOfficeOpen_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                foreach (string extension in new[] { ".txt", ".csv", ".hwp", ".show" })
                {
                    File.WriteAllText(Path.Combine(folder, "doc" + extension), "data");
                    PrivateRegistry.SetCommand(extension, "open", "\"/bin/true\" \"%1\"");
                }
                const int hwpViewerKind = 0;

                Assert.False(OfficeUtil.OpenOfficeFile(null, Path.Combine(folder, "doc.txt"), hwpViewerKind));
                Assert.False(OfficeUtil.OpenOfficeFile(null, Path.Combine(folder, "doc.csv"), hwpViewerKind));
                Assert.False(OfficeUtil.OpenOfficeFile(null, Path.Combine(folder, "doc.hwp"), hwpViewerKind));
                Assert.True(OfficeUtil.OpenOfficeFile(null, Path.Combine(folder, "doc.show"), hwpViewerKind));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
