/*
 * Two static checks about the running viewer. IsViewerRunning decides only once per process
 * whether this is a viewer: the product name must contain "viewer" in any case, and an image DLL
 * must exist in the startup folder. It caches the outcome in s_IsViewerRunning. Only the Viewer
 * state returns true later on. Any other cached state makes later calls return false without
 * checking again. IsViewerAdActive reads a ProductID from the local-machine registry and returns
 * true only when it equals the first of two hard-coded IDs.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Talretec.Util
{
    /// <summary>
    /// Viewer 관련 정보 조회
    /// </summary>
    public class ViewerUtil
    {
        #region 필드

        /// <summary>
        /// Cached result of the viewer check. None means the check has not run yet.
        /// </summary>
        private enum RunningType
        {
            None,
            Exception,
            Other,
            FileNotFound,
            Viewer
        }

        /// <summary>
        /// Static, so it is shared by every call in the process.
        /// </summary>
        static RunningType s_IsViewerRunning = RunningType.None;

        #endregion

        #region 함수

        /// <summary>
        /// Viewer 상태 확인
        /// </summary>
        /// <returns></returns>
        public static bool IsViewerRunning()
        {
            try
            {
                // The check runs only in the None state. FileNotFound, Other and Exception stay
                // cached and give false from then on.
                if (s_IsViewerRunning == RunningType.Viewer)
                {
                    return true;
                }
                else if (s_IsViewerRunning == RunningType.None)
                {
                    Trace.WriteLine(String.Format("{0}() - None", MethodInfo.GetCurrentMethod().Name));
                    // The Windows Forms product name of the running application. A null or empty
                    // name leads to the Other state.
                    string app = Application.ProductName;
                    if (!string.IsNullOrEmpty(app) && app.ToLower().Contains("viewer"))
                    {
                        // StartupPath has no trailing separator, so the backslash is added here.
                        var file = new FileInfo(string.Format("{0}{1}", Application.StartupPath, "\\Talretec.OfficeViewer.Image.dll"));
                        if (file.Exists)
                        {
                            s_IsViewerRunning = RunningType.Viewer;
                            Trace.WriteLine(String.Format("{0}() - Viewer", MethodInfo.GetCurrentMethod().Name));
                            return true;
                        }
                        s_IsViewerRunning = RunningType.FileNotFound;
                        Trace.WriteLine(String.Format("{0}() - FileNotFound", MethodInfo.GetCurrentMethod().Name));
                    }
                    else
                    {
                        s_IsViewerRunning = RunningType.Other;
                        Trace.WriteLine(String.Format("{0}() - Other", MethodInfo.GetCurrentMethod().Name));
                    }
                }
            }
            catch(Exception e)
            {
                s_IsViewerRunning = RunningType.Exception;
                Trace.WriteLine(String.Format("{0}() - Exception : {1}", MethodInfo.GetCurrentMethod().Name, e.ToString()));
            }
            return false;
        }

        /// <summary>
        /// Viewer 광고여부 확인
        /// </summary>
        /// <returns></returns>
        public static bool IsViewerAdActive()
        {
            try
            {
                // OpenSubKey returns null when the key is missing. The GetValue call then throws,
                // the catch logs it, and the method returns false.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(string.Format("Software\\TALRETEC\\Shared\\Install Information\\TalretecViewer130"), RegistryKeyPermissionCheck.ReadSubTree))
                {
                    // GetValue returns null when the value is missing, which leads to the "ID is
                    // Null" branch.
                    object id = key.GetValue("ProductID", null);
                    if (id != null)
                    {
                        string viewerId = id.ToString();
                        if (!string.IsNullOrEmpty(viewerId))
                        {
                            // Only this ID returns true. The second ID, an empty string or any
                            // other value leads to false.
                            if (viewerId == "4148020-1364053-1135709-2383963")
                            {
                                Trace.WriteLine(String.Format("{0}() : Active", MethodInfo.GetCurrentMethod().Name));
                                return true;
                            }
                            else if (viewerId == "4548010-5384457-1637759-8345353")
                            {
                                Trace.WriteLine(String.Format("{0}() : Deactive", MethodInfo.GetCurrentMethod().Name));
                                return false;
                            }
                        }
                    }
                    else
                    {
                        Trace.WriteLine(String.Format("{0}() : ID is Null", MethodInfo.GetCurrentMethod().Name));
                        return false;
                    }
                }                
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}() : {1}", MethodInfo.GetCurrentMethod().Name, ex.ToString()));
            }

            // Reached for an unrecognised ID or after an exception; both count as ads not active.
            return false;
        } 

        #endregion
    }
}
