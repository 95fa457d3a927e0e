using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The shell's file association query. Where the shell library cannot be loaded, the same
    /// answer is read from the class registrations under HKEY_CLASSES_ROOT.
    /// </summary>
    internal static class ShellAssociation
    {
        private const uint S_OK = 0;
        private const uint S_FALSE = 1;

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, EntryPoint = "AssocQueryStringW")]
        private static extern uint AssocQueryStringNative(ASSOCF flags, ASSOCSTR str, string assoc, string extra, [Out] StringBuilder result, ref uint resultLength);

        /// <summary>
        /// The string of the association (an extension such as ".cell", a ProgID, or with
        /// ASSOCF_OPEN_BYEXENAME an executable name) for the verb; empty when nothing is registered.
        /// </summary>
        public static string Query(ASSOCF flags, ASSOCSTR str, string assoc, string verb)
        {
            if (string.IsNullOrEmpty(assoc))
            {
                return string.Empty;
            }

            try
            {
                uint length = 0;
                uint hr = AssocQueryStringNative(flags, str, assoc, verb, null, ref length);
                if (hr != S_FALSE || length == 0)
                {
                    return string.Empty;
                }

                StringBuilder result = new StringBuilder((int)length);
                hr = AssocQueryStringNative(flags, str, assoc, verb, result, ref length);
                return hr == S_OK ? result.ToString() : string.Empty;
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            return QueryRegistry(flags, assoc, verb);
        }

        /// <summary>
        /// Reads the verb's command of the association from HKEY_CLASSES_ROOT and returns the
        /// executable it starts.
        /// </summary>
        private static string QueryRegistry(ASSOCF flags, string assoc, string verb)
        {
            if (string.IsNullOrEmpty(verb))
            {
                verb = "open";
            }

            string classKey = (flags & ASSOCF.ASSOCF_OPEN_BYEXENAME) != 0 ? @"Applications\" + assoc : assoc;
            string command = ReadCommand(classKey, verb);

            // An extension names its ProgID in its default value; the ProgID holds the verbs.
            if (string.IsNullOrEmpty(command) && assoc.StartsWith(".", StringComparison.Ordinal))
            {
                using (RegistryKey extKey = Registry.ClassesRoot.OpenSubKey(assoc, false))
                {
                    string progId = extKey == null ? null : extKey.GetValue(string.Empty) as string;
                    if (!string.IsNullOrEmpty(progId))
                    {
                        command = ReadCommand(progId, verb);
                    }
                }
            }

            return ExecutableOf(command);
        }

        private static string ReadCommand(string classKey, string verb)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(string.Format(@"{0}\shell\{1}\command", classKey, verb), false))
            {
                return key == null ? null : key.GetValue(string.Empty) as string;
            }
        }

        /// <summary>
        /// The program of a command line: the quoted part, or the text up to ".exe", or up to the
        /// first blank.
        /// </summary>
        private static string ExecutableOf(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                return string.Empty;
            }

            command = Environment.ExpandEnvironmentVariables(command.Trim());
            if (command[0] == '"')
            {
                int end = command.IndexOf('"', 1);
                return end > 1 ? command.Substring(1, end - 1) : command.Trim('"');
            }

            int exe = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (exe > 0)
            {
                return command.Substring(0, exe + 4);
            }

            int blank = command.IndexOf(' ');
            return blank > 0 ? command.Substring(0, blank) : command;
        }
    }
}
