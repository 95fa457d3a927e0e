/*
 * Startup helpers: one decides from the raw process arguments whether the logo should be hidden,
 * and one turns on .NET multi-core JIT profiling when the runtime offers it. Both are static and
 * keep no state between calls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

namespace Talretec.Static
{
    public static class StartupOptimization
    {
        /// <summary>
        /// True when this process was started with a switch that hides the start logo (print,
        /// register, OLE, "/n"...), as CommandParser reads the command line.
        /// </summary>
        public static bool NoLogo
        {
            get
            {
                // The first element is the program path, which CommandParser doesn't expect, and
                // Math.Max keeps the copy valid when the array is empty.
                string[] args = Environment.GetCommandLineArgs();
                string[] appArgs = new string[Math.Max(0, args.Length - 1)];
                Array.Copy(args, 1, appArgs, 0, appArgs.Length);

                // A new parser is built on every read, so the command line is parsed again each
                // time NoLogo is accessed.
                CommandParser parser = new CommandParser();
                parser.ExecuteParsing(appArgs);
                bool noLogo = parser.ShowLogo == false;
                parser.Dispose();
                return noLogo;
            }
        }

        /// <summary>
        /// .Net Multi-Core JIT (http://msdn.microsoft.com/en-us/library/hh435279(v=vs.110).aspx)
        /// </summary>
        public static void ActivateMultiCoreJit(string appName)
        {
            // Looked up by name with throwOnError false, so a runtime without ProfileOptimization
            // skips profiling instead of throwing.
            Type type = Type.GetType("System.Runtime.ProfileOptimization", false);
            if (type != null)
            {
                MethodInfo setProfileRootMedthod = type.GetMethod("SetProfileRoot", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);
                MethodInfo startProfileMedthod = type.GetMethod("StartProfile", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);

                if (setProfileRootMedthod != null && startProfileMedthod != null)
                {
                    // Any exception from creating the folder or invoking either method is
                    // swallowed, and startup continues without profiling.
                    try
                    {
                        // Profiles go under the user's roaming AppData, in
                        // Talretec\ProfileOptimization, created when missing.
                        String folderPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec"), "ProfileOptimization");
                        if (!Directory.Exists(folderPath))
                        {
                            Directory.CreateDirectory(folderPath);
                        }

                        // The root is set before StartProfile is called, so the profile file has a
                        // folder to go into.
                        setProfileRootMedthod.Invoke(null, new object[] { folderPath });

                        StringBuilder profileName = new StringBuilder();
                        // For example, appName "Viewer" gives "Startup.Viewer.profile" inside that
                        // folder.
                        profileName.AppendFormat("Startup.{0}.profile", appName);

                        startProfileMedthod.Invoke(null, new object[] { profileName.ToString() });
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
