using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Path = EvriLor.Update.UpdateControl.Util.Path;

namespace EvriLor.Update.UpdateControl.Core
{
    /// <summary>
    /// Keeps what an update changes so that DoRollback can put it back. Every change is written,
    /// before it is made, as one line of Rollback.rec in the download temp folder (a file: its
    /// saved copy, or that it was new; a registry value or key: its old state). The line of the
    /// change in progress is also kept in Rollback.rec.tmp until ClearTmpRec, so a run stopped in
    /// the middle of a change is found by RecoverRecFile.
    /// </summary>
    internal class Rollback
    {
        private readonly string m_recFile;
        private readonly string m_tmpRecFile;

        public Rollback(string tempPath)
        {
            m_recFile = Path.AddBackslash(tempPath) + "Rollback.rec";
            m_tmpRecFile = m_recFile + ".tmp";
        }

        /// <summary>
        /// Saves the file at path to rollbackPath before it is changed: copied when the change
        /// reads it (a patch), moved when it is replaced. A file with no saved copy yet that does
        /// not exist is recorded as new, so rollback deletes it. Only the first save of a file
        /// counts.
        /// </summary>
        public void Add(string path, string rollbackPath, bool copy)
        {
            if (File.Exists(rollbackPath))
            {
                // saved already: a file being replaced again only has to make way
                if (!copy && File.Exists(path))
                {
                    Path.UncheckReadonly(path);
                    File.Delete(path);
                }
                return;
            }
            if (!File.Exists(path))
            {
                Write("N", path);
                return;
            }
            Write("F", path, rollbackPath);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(rollbackPath));
            if (copy)
                File.Copy(path, rollbackPath, true);
            else
                File.Move(path, rollbackPath);
        }

        public void AddRegistryValue(RegistryKey key, string valueName)
        {
            object value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            if (value == null)
                Write("v", key.Name, valueName);
            else
                Write("V", key.Name, valueName, key.GetValueKind(valueName).ToString(), Convert.ToString(value));
        }

        /// <summary>
        /// Records whether parent\keyPath exists and, when it does, its values.
        /// </summary>
        public void AddRegistrySubKey(RegistryKey parent, string keyPath)
        {
            RegistryKey key = parent.OpenSubKey(keyPath);
            Write("K", parent.Name + "\\" + keyPath, key == null ? "0" : "1");
            if (key == null)
                return;
            foreach (string name in key.GetValueNames())
                AddRegistryValue(key, name);
            key.Close();
        }

        public void ClearTmpRec()
        {
            if (File.Exists(m_tmpRecFile))
                File.Delete(m_tmpRecFile);
        }

        /// <summary>
        /// True when the last run stopped in the middle of a change; its record is kept for
        /// DoRollback.
        /// </summary>
        public bool RecoverRecFile()
        {
            if (!File.Exists(m_tmpRecFile))
                return false;
            ClearTmpRec();
            return true;
        }

        /// <summary>
        /// Undoes the recorded changes, newest first (saved files go back in place), and then
        /// forgets them.
        /// </summary>
        public void DoRollback()
        {
            if (!File.Exists(m_recFile))
                return;
            string[] lines = File.ReadAllLines(m_recFile);
            for (int i = lines.Length - 1; i >= 0; i--)
            {
                string[] rec = lines[i].Split('\t');
                try
                {
                    Undo(rec);
                }
                catch (Exception ex)
                {
                    UpdateLog.WriteLog(false, "Rollback failed : " + lines[i] + " : " + ex.Message, UpdateServerResult.Not_Set);
                }
            }
            File.Delete(m_recFile);
            ClearTmpRec();
        }

        private void Undo(string[] rec)
        {
            switch (rec[0])
            {
                case "F":
                case "N":
                    if (File.Exists(rec[1]))
                    {
                        Path.UncheckReadonly(rec[1]);
                        File.Delete(rec[1]);
                    }
                    if (rec[0] == "F")
                        File.Move(rec[2], rec[1]);
                    break;
                case "V":
                    RegistryValueKind kind = (RegistryValueKind)Enum.Parse(typeof(RegistryValueKind), rec[3]);
                    object data = rec[4];
                    if (kind == RegistryValueKind.DWord)
                        data = int.Parse(rec[4]);
                    else if (kind == RegistryValueKind.QWord)
                        data = long.Parse(rec[4]);
                    Registry.SetValue(rec[1], rec[2], data, kind);
                    break;
                case "v":
                    using (RegistryKey key = RootOf(rec[1], out string subKey).OpenSubKey(subKey, true))
                        if (key != null)
                            key.DeleteValue(rec[2], false);
                    break;
                case "K":
                    RegistryKey root = RootOf(rec[1], out string keyPath);
                    if (rec[2] == "0")
                        root.DeleteSubKeyTree(keyPath, false);
                    else
                        root.CreateSubKey(keyPath).Close();
                    break;
            }
        }

        /// <summary>
        /// The root of a key given by its full name ("HKEY_LOCAL_MACHINE\..."), and its path under
        /// that root.
        /// </summary>
        private static RegistryKey RootOf(string name, out string subKey)
        {
            Dictionary<string, RegistryKey> roots = new Dictionary<string, RegistryKey>(StringComparer.OrdinalIgnoreCase)
            {
                { Registry.ClassesRoot.Name, Registry.ClassesRoot },
                { Registry.CurrentUser.Name, Registry.CurrentUser },
                { Registry.LocalMachine.Name, Registry.LocalMachine },
                { Registry.Users.Name, Registry.Users },
            };
            int split = name.IndexOf('\\');
            subKey = name.Substring(split + 1);
            return roots[name.Substring(0, split)];
        }

        private void Write(params string[] fields)
        {
            string line = string.Join("\t", fields);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(m_recFile));
            File.WriteAllText(m_tmpRecFile, line + Environment.NewLine);
            File.AppendAllText(m_recFile, line + Environment.NewLine);
        }
    }
}
