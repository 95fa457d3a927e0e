using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Office-wide helpers of the apps: the vendor links (homepage, online service, bug board,
    /// help, feedback), handing a document to the program registered for its type, and the
    /// shell's file association query.
    /// </summary>
    public static class OfficeUtil
    {
        /// <summary>
        /// Opens the main help page of the app.
        /// </summary>
        public static void DoHelp(Engine engine)
        {
            HelpUtil.DoHelp(engine, null, null);
        }

        /// <summary>
        /// Opens the user feedback page for the product version.
        /// </summary>
        public static void DoUserFeedback(Engine engine, string versionName)
        {
            HelpUtil.DoUserFeedback(engine, versionName);
        }

        /// <summary>
        /// Opens the online office service (the cloud server of the settings).
        /// </summary>
        public static void DoOnline(Engine engine)
        {
            OpenUrl(engine, engine.PathManager.NetfficeServerUrl);
        }

        /// <summary>
        /// Opens the product homepage, the app's IDS_LINK_HOMEPAGE string.
        /// </summary>
        public static void DoHomepage(Engine engine)
        {
            OpenUrl(engine, engine.StringManager.GetString("IDS_LINK_HOMEPAGE", false));
        }

        /// <summary>
        /// Opens the bug board page at url.
        /// </summary>
        public static void DoBugBoard(Engine engine, string url)
        {
            OpenUrl(engine, url);
        }

        /// <summary>
        /// The string the shell has registered for assoc (extension, ProgID or program name) and
        /// verb; empty, never null, when nothing is registered.
        /// </summary>
        public static string AssocQueryString(ASSOCF flags, ASSOCSTR str, string assoc, string verb)
        {
            return ShellAssociation.Query(flags, str, assoc, verb) ?? string.Empty;
        }

        /// <summary>
        /// Starts a program through the shell with the verb and arguments; false when it cannot
        /// be started.
        /// </summary>
        public static bool OfficeProcessStart(string fileName, string verb, string arguments, bool showWindow)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments ?? string.Empty)
            {
                UseShellExecute = true,
                Verb = verb ?? string.Empty,
                WindowStyle = showWindow ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden,
            };

            try
            {
                // A null process means the shell handed the request to a running instance.
                using (Process.Start(info))
                {
                }

                return true;
            }
            catch (Win32Exception)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Hands a document of a kind other programs are registered for (mobile, DRM and inbox
        /// formats among them) to that program. False when this app is the registered program,
        /// so the caller opens it itself.
        /// </summary>
        public static bool OpenAppFile(Engine engine, string path, int typeXml)
        {
            return OpenInRegisteredProgram(engine, path, true, false, string.Empty);
        }

        /// <summary>
        /// Same as the int form; the document kind comes as an app's enum value.
        /// </summary>
        public static bool OpenOfficeFile(Engine engine, string path, Enum docType, bool leaveOwnFiles = true, bool waitForInputIdle = false, string arguments = "")
        {
            return OpenOfficeFile(engine, path, Convert.ToInt32(docType), leaveOwnFiles, waitForInputIdle, arguments);
        }

        /// <summary>
        /// The extensions of each app's own documents, by the document kind callers pass as
        /// docType: 0 the HWP viewer's, 1 the presentation viewer's, 2 the spreadsheet viewer's,
        /// 3 the word processor's.
        /// </summary>
        private static readonly string[][] DocKindExtensions =
        {
            new[] { ".hwp", ".hwpx", ".hwt", ".hwtx" },
            new[] { ".show", ".jdp" },
            new[] { ".cell" },
            new[] { ".hwdt" },
        };

        /// <summary>
        /// Opens path in the program registered for its type. A bare extension (".cell") starts
        /// that program with a new document. With leaveOwnFiles only a document of another app of
        /// the suite is handed over: a file of the caller's own kind (docType), one no app of the
        /// suite owns (text, CSV, other makers' formats) or one this app is registered for is left
        /// to the caller (false is returned). False when no program is registered or it does not
        /// start.
        /// </summary>
        public static bool OpenOfficeFile(Engine engine, string path, int docType, bool leaveOwnFiles = true, bool waitForInputIdle = false, string arguments = "")
        {
            if (leaveOwnFiles)
            {
                int kind = string.IsNullOrEmpty(path) ? -1 : GetDocKind(Path.GetExtension(path));
                if (kind < 0 || kind == docType)
                {
                    return false;
                }
            }

            return OpenInRegisteredProgram(engine, path, leaveOwnFiles, waitForInputIdle, arguments);
        }

        /// <summary>
        /// The document kind of an extension (see DocKindExtensions); -1 when no app of the suite
        /// owns it.
        /// </summary>
        private static int GetDocKind(string extension)
        {
            for (int kind = 0; kind < DocKindExtensions.Length; kind++)
            {
                if (Array.IndexOf(DocKindExtensions[kind], extension.ToLowerInvariant()) >= 0)
                {
                    return kind;
                }
            }

            return -1;
        }

        /// <summary>
        /// Opens path in the program registered for its type (a bare extension starts it with a
        /// new document); with leaveOwnFiles not when that program is this app.
        /// </summary>
        private static bool OpenInRegisteredProgram(Engine engine, string path, bool leaveOwnFiles, bool waitForInputIdle, string arguments)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            bool newDocument = path.StartsWith(".", StringComparison.Ordinal) && path.IndexOfAny(new[] { '\\', '/' }) < 0;
            string extension = newDocument ? path : Path.GetExtension(path);
            if (string.IsNullOrEmpty(extension))
            {
                return false;
            }

            if (!newDocument && !File.Exists(path) && !Talretec.Util.PathUtil.IsWebPath(path))
            {
                return false;
            }

            string program = AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, extension, "open");
            if (string.IsNullOrEmpty(program) || !File.Exists(program))
            {
                return false;
            }

            if (leaveOwnFiles && IsOwnProgram(engine, program))
            {
                return false;
            }

            string commandLine = newDocument ? string.Empty : "\"" + path + "\"";
            if (!string.IsNullOrEmpty(arguments))
            {
                commandLine = string.IsNullOrEmpty(commandLine) ? arguments : commandLine + " " + arguments;
            }

            ProcessStartInfo info = new ProcessStartInfo(program, commandLine) { UseShellExecute = true };
            try
            {
                using (Process process = Process.Start(info))
                {
                    if (process == null)
                    {
                        return false;
                    }

                    if (waitForInputIdle)
                    {
                        try
                        {
                            process.WaitForInputIdle();
                        }
                        catch (InvalidOperationException)
                        {
                            // A program without a message loop has no idle state to wait for.
                        }
                    }

                    return true;
                }
            }
            catch (Win32Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when program is this app: same file name as the running program or the app name.
        /// </summary>
        private static bool IsOwnProgram(Engine engine, string program)
        {
            string name = Path.GetFileNameWithoutExtension(program);

            Assembly entry = Assembly.GetEntryAssembly();
            string running = entry != null ? entry.Location : Process.GetCurrentProcess().MainModule.FileName;
            if (string.Equals(name, Path.GetFileNameWithoutExtension(running), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return engine != null && engine.PathManager != null
                && string.Equals(name, engine.PathManager.AppName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens a web page once the internet check passes (nothing in offline mode).
        /// </summary>
        private static void OpenUrl(Engine engine, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            if (HelpUtil.CheckEnableWeb(engine, url, "IDS_InternetCheck", "IDS_AppName", true) != EnableWebState.Success)
            {
                return;
            }

            try
            {
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                engine.Framework.WarningMessage(url, engine.StringManager.AppName);
            }
        }
    }
}
