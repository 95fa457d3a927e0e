/*
 * Holds the display and download state of one launcher app entry for data binding. The
 * engine-based constructor looks up names, strings, icons and color from the engine's string,
 * image and skin managers, deriving every key from the app name; a caption, image or color passed
 * in replaces only that one lookup. Installation type, download flags and progress raise change
 * notifications for the UI. TintIcon shares its image through a reference count, and Dispose
 * clears the fields only when the count shows no other holder.
 */
using Talretec.Foundation.Interface;
using System;
using System.Windows.Media;
using Talretec.Controls.AppDownload;

namespace Talretec.Controls
{
    public sealed class AppData : Data
    {
        #region Member  Variables
        /// <summary>
        /// Backs TintIcon; the property setter, not this field, keeps the image's reference count
        /// in step.
        /// </summary>
        private Image tintIcon = null;
        private InstallationType installationType = InstallationType.None;
        private bool isDownloading = false;
        private bool isDownloadAbort = false;
        private double progressValue = 0.0;
        #endregion

        #region Properties

        public Engine Engine
        {
            get;
            set;
        }

        public string AppName
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public Image TintIcon
        {
            get
            {
                return tintIcon;
            }
            set
            {
                // Assigning the icon already held does nothing, so it is neither disposed nor
                // counted twice.
                if (this.tintIcon != value)
                {
                    // Releases this entry's hold on the previous icon before replacing it.
                    if (this.tintIcon != null) this.tintIcon.Dispose();
                    this.tintIcon = value;
                    // Counts this entry as one more holder of the new icon, so a later replacement
                    // or Dispose gives back exactly one hold.
                    if (this.tintIcon != null) this.tintIcon.RefCount++;
                    OnNotifyPropertyChanged("TintIcon");
                }
            }
        }

        public string AppInfo
        {
            get;
            set;
        }

        public SolidColorBrush AppColor
        {
            get;
            set;
        }

        public InstallationType InstallationType
        {
            get
            {
                return this.installationType;
            }
            set
            {
                // Raises the notification on every set, even when the value is unchanged; TintIcon
                // is the only property here that checks for a change first.
                this.installationType = value;
                this.OnNotifyPropertyChanged("InstallationType");
            }
        }

        public System.Windows.Visibility Visibility
        {
            get;
            set;
        }

        public string ExecutePath
        {
            get;
            set;
        }

        public string DownloadPath
        {
            get;
            set;
        }

        public string DownloadName
        {
            get;
            set;
        }

        public bool IsDownloading
        {
            get
            {
                return this.isDownloading;
            }
            set
            {
                this.isDownloading = value;
                this.OnNotifyPropertyChanged("IsDownloading");
            }
        }

        public bool IsDownloadAbort
        {
            get
            {
                return this.isDownloadAbort;
            }
            set
            {
                this.isDownloadAbort = value;
                this.OnNotifyPropertyChanged("IsDownloadAbort");
            }
        }

        public double ProgressValue
        {
            get
            {
                return this.progressValue;
            }
            set
            {
                this.progressValue = value;
                this.OnNotifyPropertyChanged("ProgressValue");
            }
        }

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// Lightweight constructor: passes caption, image and tag to the base and looks nothing up,
        /// so Engine, Title, AppInfo, the paths and DownloadName stay null.
        /// </summary>
        public AppData(string caption = null, Image image = null, object tag = null, string appName = null, Image icon = null, SolidColorBrush appColor = null) :
            base(caption, image, tag)
        {
            this.AppName = appName;
            this.TintIcon = icon;
            this.AppColor = appColor;
        }

        /// <summary>
        /// Every lookup goes through engine, and the Title and tooltip lookups run unconditionally,
        /// so engine must not be null.
        /// </summary>
        public AppData(Engine engine, string appName, AppTag tag, 
                string caption = null, Image image=null, string executePath=null, SolidColorBrush appColor = null)
        {
            this.Engine = engine;
            this.AppName = appName;
            this.Tag = tag;

            if (caption != null)
            {
                this.Caption = caption;
            }
            else
            {
                // String keys keep the app name's case; for example, appName "Calc" looks up
                // IDS_HomePage_CalcTitle.
                this.Caption = Engine.StringManager.GetString(string.Format("IDS_HomePage_{0}Title", this.AppName));
            }

            this.Title = Engine.StringManager.GetString(string.Format("IDS_HomePage_{0}AppName", this.AppName));

            if (image != null)
            {
                this.Image = image;
            }
            else
            {
                // Image keys are lowercased after formatting, so appName "Calc" looks up
                // "ic_calc".
                this.Image = Engine.ImageManager.GetImage(string.Format("ic_{0}", this.AppName).ToLower());
            }

            // Tries the launcher_sm_ icon first and falls back to launcher_sidbarbi_ only when the
            // manager returns null; both assignments go through the reference-counting setter.
            this.TintIcon = Engine.ImageManager.GetImage(string.Format("launcher_sm_{0}", this.AppName).ToLower());
            if(this.TintIcon == null)
            {
                this.TintIcon = Engine.ImageManager.GetImage(string.Format("launcher_sidbarbi_{0}", this.AppName).ToLower());
            }

            this.ExecutePath = executePath;

            if(appColor == null)
            {
                // With no color passed, AppColor stays null unless the skin dictionary has a
                // Launcher_<name> entry. That entry is cast to Color, so it must hold a Color.
                if(Engine.SkinManager.Dic.Contains(string.Format("Launcher_{0}", this.AppName)))
                {
                    this.AppColor = new SolidColorBrush((Color)Engine.SkinManager.Dic[string.Format("Launcher_{0}", this.AppName)]);
                }
            }
            else
            {
                this.AppColor = appColor;
            }
            this.AppInfo = Engine.StringManager.GetString(string.Format("IDS_HomePage_{0}ToolTip", this.AppName));

            // DownloadName defaults to the app name. It is replaced by the shared add-in setup
            // name when the tag's integer value is listed in IntAddinAppsIndex.
            this.DownloadName = appName;
            int[] array = AppInfoConstants.IntAddinAppsIndex;
            // Convert.ToInt32 turns a null tag into 0, so a null tag is matched against the list
            // as 0.
            int intTag = Convert.ToInt32(tag);
            if (Array.Exists(array, (int i) => i == intTag))
            {
                this.DownloadName = AppInfoConstants.IntAddinSetup;
            }
        }

        #endregion //Constructor

        #region IDisposable
        /// <summary>
        /// Becomes true only once RefCount has reached zero or below, so calls made while other
        /// holders remain still reach the base.
        /// </summary>
        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (disposed) return;
            //allocatable in dispose pattern
            if (disposing && RefCount <= 1)
            {
                this.Engine = null;
                this.AppName = null;
                this.TintIcon = null;
                this.AppInfo = null;
                this.AppColor = null;
                this.ExecutePath = null;
                this.DownloadPath = null;
                this.DownloadName = null;
            }

            // The base Dispose runs on every call that gets past the guard, even while other
            // holders remain.
            base.Dispose(disposing);
            if (RefCount <= 0)
                disposed = true;
        }

        #endregion //IDisposable
    }
}
