/*
 * Wraps a lazily created SplashScreenImpl window. The constructor resolves the logo and ci.png
 * images to file paths or pack URIs, hands both to the window, and centres the window on the given
 * rectangle. Every public member goes through GetImpl. After Dispose, the next call therefore
 * builds a new window that is not re-centred and gets its images only through ChangeSplashImage.
 * GetImageUri does the lookup: for each culture variant it searches four folders in a fixed order,
 * checks each folder's existence once, and falls back to embedded resources.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Talretec.SplashScreen.Native;
using System.Windows;

namespace Talretec.SplashScreen
{
    public sealed class SplashScreen
    {
        private SplashScreenImpl impl = null;

        private string BackImageUri
        {
            get;
            set;
        }

        private string CIImageUri
        {
            get;
            set;
        }

        public bool IsActive
        {
            get
            {
                return GetImpl().IsActive;
            }
        }

        public double Progress
        {
            get
            {
                return GetImpl().Progress;
            }
            set
            {
                GetImpl().Progress = value;
            }
        }

        #region Constructor

        /// <param name="appName">exe name</param>
        /// <param name="uxXmlName">uxXml directory name</param>
        /// <param name="cultureName">ko-KR/ko-KR2/en-US/zh-CN/ja-JP</param>
        /// <param name="defaultUxXmlName">default uxXml directory name</param>
        /// <param name="isRtl">RTL</param>
        public SplashScreen(string appName, string uxXmlName, string defaultUxXmlName, string cultureName, bool isRtl, string exeDir, Rect rect)
        {
            // The background file is named after the app, so appName "Foo" looks for Foo_logo.png.
            // Of the two URIs, only the ci.png one can come back null.
            this.BackImageUri = GetImageUri(appName, uxXmlName, defaultUxXmlName, cultureName, isRtl, exeDir, appName + "_logo.png");
            this.CIImageUri = GetImageUri(appName, uxXmlName, defaultUxXmlName, cultureName, isRtl, exeDir, "ci.png");

            GetImpl().SetBackImage(BackImageUri, CIImageUri);

            GetImpl().WindowStartupLocation = WindowStartupLocation.Manual;

            // Example: rect Left 0, Width 1920 and a 600-wide window give Left = 0 + 960 - 300 =
            // 660. Top works the same way with heights, using the window's Width and Height as
            // they stand right after creation.
            GetImpl().Left = rect.Left + (rect.Width / 2.0) - (GetImpl().Width / 2.0);
            GetImpl().Top = rect.Top + (rect.Height / 2.0) - (GetImpl().Height / 2.0);   
        }
        #endregion


        #region Show
        /// <param name="progress">progress : 0.0 ~ 1.0</param>
        public void Show(double progress = 0.0)
        {
            // When the window's Background is null, neither the progress is set nor the window
            // shown.
            if (GetImpl().Background != null)
            {
                GetImpl().Progress = progress;

                GetImpl().Show();
            }
        }
        #endregion

        #region ChangeBackImage
        public void ChangeSplashImage()
        {
            GetImpl().SetBackImage(BackImageUri, CIImageUri);
        }
        #endregion

        #region Close
        public void Close()
        {
            GetImpl().Close();
        }
        #endregion

        #region Hide
        public void Hide()
        {
            GetImpl().Hide();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the splash window; a later call makes a new one.
        /// </summary>
        public void Dispose()
        {
            // Once impl is null, repeated calls do nothing.
            if (impl != null)
            {
                impl.Dispose();
                impl = null;
            }
        }
        #endregion

#region Full Path Setter
        /// <summary>
        /// uxXml\{0}\{1}\Image\{2}
        /// uxXml\{0}\Common\Image\{2}
        /// uxXml\{0}\Common\Image\ci.png
        /// </summary>
        public static string GetImageUri(string appName, string uxXmlName, string defaultUxXmlName, string cultureName, bool isRtl, string exeDir, string fileName)
        {
            // One builder is reused for every candidate path and cleared before each new one.
            StringBuilder strBuilder = new StringBuilder();
            // Each flag stays null until its folder has been checked, then holds true or false.
            // This way each of the four Directory.Exists checks runs at most once across all
            // culture passes.
            bool? hasAppFolder = null;
            bool? hasCommonFolder = null;
            bool? hasAppFolderOfDefault = null;
            bool? hasCommonFolderOfDefault = null;

            // The passes run in this order: the given culture, then "RTL" if isRtl, then null for
            // the bare Image folder. With "en-US" and no RTL, all four folders are tried with
            // en-US before any is tried without a culture.
            List<string> cultureList = new List<string>();
            cultureList.Add(cultureName);
            if (isRtl) { cultureList.Add("RTL"); }
            cultureList.Add(null);
            foreach (string culture in cultureList)
            {
                if (hasAppFolder == null)
                {
                    // exeDir is placed directly before UxXml, so it must end with a path separator
                    // for the path to fall inside it.
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\{2}\Image", exeDir, uxXmlName, appName);
                    hasAppFolder = Directory.Exists(strBuilder.ToString());
                }
                if (hasAppFolder == true)
                {
                    strBuilder.Clear();
                    // A null culture yields an empty segment, so the file is looked for directly
                    // in the Image folder.
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\{2}\Image\{3}{4}", exeDir, uxXmlName, appName, (culture != null ? culture + @"\": string.Empty), fileName);
                    if (File.Exists(strBuilder.ToString()))
                    {
                        return strBuilder.ToString();
                    }
                }

                if (hasCommonFolder == null)
                {
                    strBuilder.Clear();
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\Common\Image", exeDir, uxXmlName);
                    hasCommonFolder = Directory.Exists(strBuilder.ToString());
                }
                if (hasCommonFolder == true)
                {
                    strBuilder.Clear();
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\Common\Image\{2}{3}", exeDir, uxXmlName, (culture != null ? culture + @"\" : string.Empty), fileName);
                    if (File.Exists(strBuilder.ToString()))
                    {
                        return strBuilder.ToString();
                    }
                }

                // The same two lookups repeat under defaultUxXmlName, which is reached only when
                // neither uxXmlName folder holds the file for this culture.
                if (hasAppFolderOfDefault == null)
                {
                    strBuilder.Clear();
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\{2}\Image", exeDir, defaultUxXmlName, appName);
                    hasAppFolderOfDefault = Directory.Exists(strBuilder.ToString());
                }
                if (hasAppFolderOfDefault == true)
                {
                    strBuilder.Clear();
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\{2}\Image\{3}{4}", exeDir, defaultUxXmlName, appName, (culture != null ? culture + @"\" : string.Empty), fileName);
                    if (File.Exists(strBuilder.ToString()))
                    {
                        return strBuilder.ToString();
                    }
                }

                if (hasCommonFolderOfDefault == null)
                {
                    strBuilder.Clear();
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\Common\Image", exeDir, defaultUxXmlName);
                    hasCommonFolderOfDefault = Directory.Exists(strBuilder.ToString());
                }
                if (hasCommonFolderOfDefault == true)
                {
                    strBuilder.Clear();
                    strBuilder.AppendFormat(@"{0}UxXml\{1}\Common\Image\{2}{3}", exeDir, defaultUxXmlName, (culture != null ? culture + @"\" : string.Empty), fileName);
                    if (File.Exists(strBuilder.ToString()))
                    {
                        return strBuilder.ToString();
                    }
                }
            }

            // Nothing was found on disk. Files other than ci.png fall back to pack URIs in
            // Talretec.Foundation.UI resources, and ci.png yields null.
            if ("ci.png" != fileName)
            {
                // Only the exact culture "ko-KR" has its own resource folder. Every other culture,
                // RTL included, uses the shared Images folder.
                if (cultureName == "ko-KR")
                {
                    return string.Format("pack://application:,,,/Talretec.Foundation.UI;component/Images/ko-KR/{0}", fileName);
                }

                return string.Format("pack://application:,,,/Talretec.Foundation.UI;component/Images/{0}", fileName);
            }

            return null;
        }
#endregion

#region Private Impl
        /// <summary>
        /// Creates the window on first use and again after Dispose has cleared impl.
        /// </summary>
        private SplashScreenImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new SplashScreenImpl();
            }

            return this.impl;
        }
#endregion

    }
}
