/*
 * Keeps a process-wide update journal in an INI file, Update.log, in the download temp folder,
 * through one static instance. Each entry goes into a section named after the current stage under
 * a unique time-based key. The LastLog section records the latest stage, key and resume hash, so a
 * later run can detect an interrupted update and replay its steps silently until it reaches the
 * saved resume point. A second part tracks which products of each solution were updated and saves
 * or restores that list in the Target section of the same file.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows;
using System.Text;
using System.Security.Cryptography;

using PacketLib;

namespace EvriLor.Update.UpdateControl
{
    using EvriLor.Update.UpdateControl.Util;

    public class UpdateLog
    {
        /// <summary>
        /// Created during type initialization; its constructor reads the previous run's LastLog, so
        /// the resume state is fixed before any logging call.
        /// </summary>
        private static UpdateLog s_this = new UpdateLog();

        private enum _IniKey
        {
            Action,
            Key,
            Resume,
            Count,
            Solution,
            Product,
        }

        private enum _IniSection
        {
            LastLog,
            Target,
        }

        public enum LogAction
        {
            None,
            Off,
            Check,
            Download,
            Download_Background,
            Apply,
            Finalize,
            Rollback,
            Done
        }

        /// <summary>
        /// The current stage; it names the INI section every entry goes into, and Off silences
        /// normal logging.
        /// </summary>
        private LogAction m_action;
        private String m_logFile;
        private String m_ServicelogFile;
        private String m_key;
        private int m_keyCount;
        /// <summary>
        /// Incremented by every MakeResumePoint call and hashed into it, so the same message at
        /// different positions yields different points.
        /// </summary>
        private int m_resumeCount;
        /// <summary>
        /// The hash saved by the last run; while it is non-null, _WriteLog writes nothing.
        /// </summary>
        private String m_resumePoint;
        private bool m_tmpSave = true;
        private String m_tmpLogFile;
        private String m_LastDownloadResume;
        private String m_LastDownloadKey;
        private String m_LastDownloadAction;

        private UpdateLog()
        {
            m_logFile = Path.GetDownloadTempPath();

            // Ensures a separator before the file names are appended, giving e.g.
            // <temp>\Update.log and <temp>\Service.log.
            Path.AddBackslash(ref m_logFile);

            m_ServicelogFile = m_logFile;
            m_logFile += "Update.log";
            m_ServicelogFile += "Service.log";

            m_tmpLogFile = m_logFile + ".tmp";
            m_tmpSave = true;
            m_action = LogAction.Done;

            m_key = "";
            m_keyCount = 0;

            m_resumePoint = INIManager.GetString(_IniSection.LastLog, _IniKey.Resume, "", m_logFile);
            // An empty Resume value means the last run left no resume point; storing null lets
            // _WriteLog log from the first call.
            if (m_resumePoint.Length == 0)
            {
                m_resumePoint = null;
            }

            String action = INIManager.GetString(_IniSection.LastLog, _IniKey.Action, LogAction.Done.ToString(), m_logFile);
            // Only Apply, Download and Finalize are carried over from the last run; any other or
            // missing value becomes Done.
            if (action == LogAction.Apply.ToString())
            {
                m_action = LogAction.Apply;
            }
            else if (action == LogAction.Download.ToString())
            {
                m_action = LogAction.Download;
            }
            else if (action == LogAction.Finalize.ToString())
            {
                m_action = LogAction.Finalize;
            }
            else
            {
                m_action = LogAction.Done;
            }
        }
        ~UpdateLog()
        {
        }

        /// <summary>
        /// Looks for Update.log.tmp beside the log and deletes it when it is zero bytes long.
        /// </summary>
        public static bool RecoverLogFile()
        {
            FileInfo fi = new FileInfo(s_this.m_tmpLogFile);

            if (fi.Exists == false)
            {
                return false;
            }

            if (fi.Length == 0)
            {
                fi.Delete();
                return false;
            }

            return false;
        }

        /// <summary>
        /// Does nothing for an unchanged stage. Otherwise it writes "End to (new)" into the old
        /// stage's section, switches stage, resets the key counter, then writes "Begin from (old)"
        /// into the new section. For example, Download to Apply puts End to (Apply) under
        /// [Download] and Begin from (Download) under [Apply].
        /// </summary>
        public static void SetAction(LogAction action)
        {
            if (s_this.m_action == action)
            {
                return;
            }

            _WriteLog("End to (" + action + ")", null);
            String before = "Begin from (" + s_this.m_action + ")";

            s_this.m_action = action;
            s_this.m_keyCount = 0;

            _WriteLog(before, null);
        }

        /// <summary>
        /// Loads the stage from LastLog Action, defaulting to Off when the value is absent. A name
        /// Enum.Parse rejects (the parse is case-sensitive) becomes None. Unlike the constructor,
        /// this accepts every LogAction name.
        /// </summary>
        public static void SetLastAction()
        {
            String action = INIManager.GetString(_IniSection.LastLog, _IniKey.Action, LogAction.Off.ToString(), s_this.m_logFile);
            LogAction eAction = LogAction.None;

            try
            {
                Object tmpAction = null;
                tmpAction = Enum.Parse(typeof(LogAction), action);

                if (tmpAction is LogAction)
                {
                    eAction = (LogAction)tmpAction;
                }
            }
            catch
            {
                eAction = LogAction.None;
            }

            s_this.m_action = eAction;
        }

        public static LogAction GetAction()
        {
            return s_this.m_action;
        }

        public static void WriteLog(String message, Object result)
        {
            // ToString is called directly on result, so result must not be null.
            _WriteLog(message + " : " + result.ToString(), null);
        }
        public static void WriteLog(Boolean success, String message, UpdateServerResult result)
        {
            // Entries read like (S)_message//OK or (F)_message//Error_Packet.
            _WriteLog("(" + (success ? "S" : "F") + ")_" + message + "//" + result.ToString(), null);
        }
        public static void WriteLog(Boolean success, String message)
        {
            _WriteLog("(" + (success ? "S" : "F") + ")_" + message, null);
        }
        public static void WriteLogResumePoint(Boolean success, String message, UpdateServerResult result)
        {
            // MakeResumePoint runs as an argument before _WriteLog, so m_resumeCount is already
            // one past the count that was hashed when _WriteLog stores the entry.
            _WriteLog("(" + (success ? "S" : "F") + ")_" + message + "//" + result.ToString(), MakeResumePoint(message));
        }

        /// <summary>
        /// Keys have ten-thousandth-of-a-second resolution. When the formatted time T repeats,
        /// successive calls return T, T_0, T_1 and so on, keeping keys distinct within a section; a
        /// new time resets the counter.
        /// </summary>
        private static String GetKey()
        {
            String result = String.Format("{0}", DateTime.Now.ToString("MMdd_HHmmss.ffff"));

            if (result != s_this.m_key)
            {
                s_this.m_keyCount = 0;
                s_this.m_key = result;
            }
            else
            {
                result = result + "_" + s_this.m_keyCount;
                s_this.m_keyCount++;
            }

            return result;
        }

        /// <summary>
        /// Hashes "::{count}message" as ASCII with MD5 and hex-encodes digest bytes 1 to 15, giving
        /// 30 uppercase characters; byte 0 is not used. ASCII encoding turns non-ASCII characters
        /// into '?'. The same count and message always give the same string, which is how a rerun
        /// recognises the saved point.
        /// </summary>
        private static String MakeResumePoint(String message)
        {
            StringBuilder rValue = new StringBuilder();
            ASCIIEncoding enc = new ASCIIEncoding();
            Byte[] temp = enc.GetBytes("::{" + s_this.m_resumeCount + "}" + message);
            MD5CryptoServiceProvider mcsp = new MD5CryptoServiceProvider();
            Byte[] buffer = mcsp.ComputeHash(temp);

            for (int i = 1; i < buffer.Length; i++)
            {
                rValue.Append(buffer[i].ToString("X2"));
            }

            s_this.m_resumeCount++;

            return rValue.ToString();
        }

        /// <summary>
        /// Works in two modes. Normally it writes the entry and refreshes LastLog. While a resume
        /// point from the previous run is pending, it writes nothing and only compares incoming
        /// resume keys; the call producing the saved hash clears it, and logging resumes from the
        /// next call.
        /// </summary>
        private static void _WriteLog(String value, String resumeKey)
        {
            if (s_this.m_resumePoint == null)
            {
                // Off silences logging only in normal mode.
                if (s_this.m_action == LogAction.Off)
                {
                    return;
                }

                if (File.Exists(s_this.m_logFile) == false)
                {
                    // Creates the folder so the first INI write has somewhere to go.
                    FileInfo fi = new FileInfo(s_this.m_logFile);
                    fi.Directory.Create();
                }

                String key = GetKey();

                if (resumeKey == null)
                {
                    INIManager.SetString(s_this.m_action.ToString(), key, value, s_this.m_logFile);
                }
                else
                {
                    // Resume entries read like 3%<hash>%::(S)_step//OK, where 3 is the count that
                    // was hashed.
                    String temp = (s_this.m_resumeCount - 1) + "%" + resumeKey + "%" + "::" + value;
                    INIManager.SetString(s_this.m_action.ToString(), key, temp, s_this.m_logFile);
                }

                // LastLog is rewritten on every entry, so after a crash it names the stage and key
                // of the last line written.
                INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Action.ToString(), s_this.m_action.ToString(), s_this.m_logFile);
                INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Key.ToString(), key, s_this.m_logFile);

                if (resumeKey != null)
                {
                    INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Resume.ToString(), resumeKey, s_this.m_logFile);
                    // Only resume points written in the Download stage are remembered for
                    // _WriteLastUpdateLog.
                    if (s_this.m_action == LogAction.Download)
                    {
                        s_this.m_LastDownloadResume = resumeKey;
                        s_this.m_LastDownloadKey = key;
                    }
                }
            }
            else
            {
                if (resumeKey != null)
                {
                    if (resumeKey == s_this.m_resumePoint)
                    {
                        s_this.m_resumePoint = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sets LastLog back to Download with the last Download-stage key and resume point recorded
        /// in this process.
        /// </summary>
        public static void _WriteLastUpdateLog()
        {
            INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Action.ToString(), LogAction.Download.ToString(), s_this.m_logFile);
            INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Key.ToString(), s_this.m_LastDownloadKey, s_this.m_logFile);
            INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Resume.ToString(), s_this.m_LastDownloadResume, s_this.m_logFile);
        }

        /// <summary>
        /// Sets only the stage, leaving Key and Resume as they are.
        /// </summary>
        public static void _WriteLastUpdateLogToDownload()
        {
            INIManager.SetString(_IniSection.LastLog.ToString(), _IniKey.Action.ToString(), LogAction.Download.ToString(), s_this.m_logFile);
        }

        /// <summary>
        /// Reads the file rather than m_action, so it reflects the last stage written to disk; a
        /// missing file or unknown name gives false.
        /// </summary>
        public static bool IsRollback()
        {
            if (File.Exists(s_this.m_logFile) == false)
            {
                return false;
            }

            String action = INIManager.GetString(_IniSection.LastLog, _IniKey.Action, LogAction.Off.ToString(), s_this.m_logFile);
            LogAction eAction = LogAction.None;

            try
            {
                Object tmpAction = null;

                tmpAction = Enum.Parse(typeof(LogAction), action);

                if (tmpAction is LogAction)
                {
                    eAction = (LogAction)tmpAction;
                }
            }
            catch
            {
                eAction = LogAction.None;
            }

            if (eAction == LogAction.Rollback)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the stage on disk is Download, Apply or Finalize; Done, Rollback, Off, a
        /// missing file or an unreadable name give false.
        /// </summary>
        public static bool IsAbort()
        {
            if (File.Exists(s_this.m_logFile) == false)
            {
                return false;
            }

            String action = INIManager.GetString(_IniSection.LastLog, _IniKey.Action, LogAction.Off.ToString(), s_this.m_logFile);
            LogAction eAction = LogAction.None;

            try
            {
                Object tmpAction = null;

                tmpAction = Enum.Parse(typeof(LogAction), action);

                if (tmpAction is LogAction)
                {
                    eAction = (LogAction)tmpAction;
                }
            }
            catch
            {
                eAction = LogAction.None;
            }

            switch (eAction)
            {
                case LogAction.Download:
                    return true;
                case LogAction.Apply:
                    return true;
                case LogAction.Finalize:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The same check against Service.log, which this class only reads; true only for
        /// Download_Background.
        /// </summary>
        public static bool IsDownload_Background()
        {
            if (File.Exists(s_this.m_ServicelogFile) == false)
            {
                return false;
            }

            String action = INIManager.GetString(_IniSection.LastLog, _IniKey.Action, LogAction.Off.ToString(), s_this.m_ServicelogFile);
            LogAction eAction = LogAction.None;

            try
            {
                Object tmpAction = null;

                tmpAction = Enum.Parse(typeof(LogAction), action);

                if (tmpAction is LogAction)
                {
                    eAction = (LogAction)tmpAction;
                }
            }
            catch
            {
                eAction = LogAction.None;
            }

            if (eAction == LogAction.Download_Background)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// If the update HKLM key with suffix _Dev has a Log value, this first copies Update.log
        /// into that folder as UpdateLog_yyyyMMdd_HHmmss, with no extension, overwriting a copy
        /// from the same second. It then deletes the log and resets stage, key, counters and resume
        /// point, so later writes start a fresh file.
        /// </summary>
        public static void Clear()
        {
            Microsoft.Win32.RegistryKey registryKey = null;
            RegistryConfig.OpenUpdateHKLM(ref registryKey, "_Dev");

            // Log 폴더에 Copy
            if ((registryKey != null) && (File.Exists(s_this.m_logFile) == true))
            {
                Object obj = null;
                obj = registryKey.GetValue(@"Log");
                if (obj != null)
                {
                    String copyFile;
                    DateTime currTime = DateTime.Now;

                    copyFile = Path.AddBackslash(obj.ToString());
                    copyFile += String.Format("UpdateLog_{0:D4}{1:D2}{2:D2}_{3:D2}{4:D2}{5:D2}",
                                              currTime.Year, currTime.Month, currTime.Day,
                                              currTime.Hour, currTime.Minute, currTime.Second);
                    try
                    {
                        File.Copy(s_this.m_logFile, copyFile, true);
                    }
                    catch (Exception ex)
                    {
                        // A failed copy is logged into the still-existing log and ignored, and the
                        // delete proceeds.
                        UpdateLog.WriteLog(true, "DEBUG: UpdateLog.Clear()_File.Copy(): Exception: " + ex.ToString(), UpdateServerResult.OK);
                    }
                }
            }

            try
            {
                // UpdateLog_파일 Delete
                if (File.Exists(s_this.m_logFile) == true)
                {
                    File.Delete(s_this.m_logFile);
                }
                s_this.m_action = LogAction.None;
            }
            catch (Exception ex)
            {
                // If the delete fails, the entry lands in the surviving file; the state below is
                // reset anyway.
                UpdateLog.WriteLog(true, "DEBUG: UpdateLog.Clear()_File.Delete(): Exception: " + ex.ToString(), UpdateServerResult.OK);
            }

            s_this.m_action = LogAction.Done;
            s_this.m_key = null;
            s_this.m_keyCount = 0;
            s_this.m_resumeCount = 0;
            s_this.m_resumePoint = null;
        }

        /// <summary>
        /// True once no resume point is pending: replay has caught up, or there was nothing to
        /// replay.
        /// </summary>
        public static bool IsProgressOK()
        {
            if (s_this.m_resumePoint == null)
            {
                return true;
            }
            else
            {
                if (s_this.m_resumePoint.Length == 0)
                {
                    return true;
                }
            }

            return false;
        }




        /// <summary>
        /// Shared by all callers; holds one _UpdateTarget per solution in insertion order, which
        /// sets the index used for keys in the Target section.
        /// </summary>
        static ArrayList m_targetList = new ArrayList();

        /// <summary>
        /// One solution name and its distinct, non-empty product names.
        /// </summary>
        class _UpdateTarget
        {
            String m_solution;
            ArrayList m_productList = new ArrayList();

            public _UpdateTarget(String solution)
            {
                m_solution = solution;
            }

            public String GetSolution()
            {
                return m_solution;
            }

            public void AddProduct(String product)
            {
                if (product == null)
                {
                    return;
                }

                if (product.Length == 0)
                {
                    return;
                }

                if (m_productList.IndexOf(product) < 0)
                {
                    m_productList.Add(product);
                }
            }

            public Boolean IsAdded(String product)
            {
                if (m_productList.IndexOf(product) >= 0)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Every name is followed by a comma, e.g. "a,b,"; SetProductList relies on that
            /// trailing comma.
            /// </summary>
            public String GetProductList()
            {
                String rValue = "";

                foreach (String rStr in m_productList)
                {
                    rValue += rStr + ",";
                }

                return rValue;
            }

            /// <summary>
            /// Splits at commas and adds each segment through AddProduct. Text after the last comma
            /// is ignored, and an empty segment (index 0) ends the loop: "a,b," gives a and b,
            /// while "a,,b," gives only a.
            /// </summary>
            public void SetProductList(String list)
            {
                if (list == null)
                {
                    return;
                }

                for (int index = list.IndexOf(","); index > 0; index = list.IndexOf(","))
                {
                    AddProduct(list.Substring(0, index));
                    list = list.Remove(0, index + 1);
                }
            }
        }


        /// <summary>
        /// Adds the product to the solution's entry, creating the entry when the solution is new; a
        /// null or empty product still creates the entry but adds no product.
        /// </summary>
        public static void SetUpateProductList(String solution, String product)
        {
            foreach (_UpdateTarget rTarget in m_targetList)
            {
                if (rTarget.GetSolution() == solution)
                {
                    rTarget.AddProduct(product);

                    return;
                }
            }

            _UpdateTarget rNew = new _UpdateTarget(solution);

            rNew.AddProduct(product);
            m_targetList.Add(rNew);
        }

        /// <summary>
        /// Reads Count, then each Solution{i}/Product{i} pair, skipping empty solution names, and
        /// appends to the in-memory list without clearing it first.
        /// </summary>
        public static void RecoveryProductList()
        {
            int iCount = INIManager.GetInt(_IniSection.Target, _IniKey.Count, 0, s_this.m_logFile);

            for (int index = 0; index < iCount; index++)
            {
                String key = String.Format("{0}{1}", _IniKey.Solution, index);
                String value = INIManager.GetString(_IniSection.Target.ToString(), key, "", s_this.m_logFile);

                if (value.Length == 0)
                {
                    continue;
                }

                _UpdateTarget rNew = new _UpdateTarget(value);

                key = String.Format("{0}{1}", _IniKey.Product, index);
                value = INIManager.GetString(_IniSection.Target.ToString(), key, "", s_this.m_logFile);
                rNew.SetProductList(value);
                m_targetList.Add(rNew);
            }
        }

        /// <summary>
        /// Writes Solution0, Product0, Solution1 and so on in list order, then Count. Keys beyond
        /// the new count from an earlier write stay in the file but are not read back.
        /// </summary>
        public static void WriteUpdateProductList()
        {
            int index = 0;

            foreach (_UpdateTarget rValue in m_targetList)
            {
                String key = String.Format("{0}{1}", _IniKey.Solution, index);

                INIManager.SetString(_IniSection.Target.ToString(), key, rValue.GetSolution(), s_this.m_logFile);
                key = String.Format("{0}{1}", _IniKey.Product, index);
                INIManager.SetString(_IniSection.Target.ToString(), key, rValue.GetProductList(), s_this.m_logFile);
                index++;
            }

            INIManager.SetString(_IniSection.Target.ToString(), _IniKey.Count.ToString(), index.ToString(), s_this.m_logFile);
        }

        public static Boolean IsUpateProductList(String solution)
        {
            foreach (_UpdateTarget rTarget in m_targetList)
            {
                if (rTarget.GetSolution() == solution)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the first entry whose solution matches is checked.
        /// </summary>
        public static Boolean IsUpateProductList(String solution, String product)
        {
            foreach (_UpdateTarget rTarget in m_targetList)
            {
                if (rTarget.GetSolution() == solution)
                {
                    return rTarget.IsAdded(product);
                }
            }

            return false;
        }
    }
}
