/*
 * Holds the state a smart-tag template binds to: three images with tooltips for the paste choices,
 * the current paste option, and whether the content includes text. Each image setter disposes the
 * image it replaces and increments RefCount on the new one, so the model holds one counted
 * reference per image it keeps. Assigning null, through Dispose or CleanImage, releases them. Only
 * PasteOption and IsContainText raise PropertyChanged; the images and tooltips are set in the
 * constructor and change silently afterwards. The constructor reads images and strings from the
 * engine on HslControlEngineSite.Instance, which must be ready first.
 */
using System;
using System.Text;
using Hsl.Controls.Widget;
using System.ComponentModel;


namespace Hsl.Controls.Widget
{
    public class HslSmartTagModel : INotifyPropertyChanged, IDisposable
    {
        private Talretec.Controls.Image sourceImage;
        public Talretec.Controls.Image SourceImage
        {
            get
            {
                return sourceImage;
            }
            set
            {
                // Assigning the instance already held does nothing, so its count is never raised
                // twice and it is not disposed while still in use.
                if (sourceImage != value)
                {
                    // The old image is released through Dispose before the new one is stored.
                    // Example: replacing A with B disposes A, then adds one to B's RefCount.
                    if (sourceImage != null)
                        sourceImage.Dispose();

                    sourceImage = value;

                    if (sourceImage != null)
                        sourceImage.RefCount++;
                }

            }
        }

        private Talretec.Controls.Image targetImage;
        /// <summary>
        /// Follows the same release-then-count rule as SourceImage.
        /// </summary>
        public Talretec.Controls.Image TargetImage
        {
            get
            {
                return targetImage;
            }
            set
            {
                if (targetImage != value)
                {
                    if (targetImage != null)
                        targetImage.Dispose();

                    targetImage = value;

                    if (targetImage != null)
                        targetImage.RefCount++;
                }
            }
        }

        private Talretec.Controls.Image textImage;
        /// <summary>
        /// Follows the same release-then-count rule as SourceImage.
        /// </summary>
        public Talretec.Controls.Image TextImage
        {
            get
            {
                return textImage;
            }
            set
            {
                if (textImage != value)
                {
                    if (textImage != null)
                        textImage.Dispose();

                    textImage = value;

                    if (textImage != null)
                        textImage.RefCount++;
                }
            }
        }

        /// <summary>
        /// Tooltips are plain properties with no change notification, so bindings only see values
        /// that are already set when they first read them.
        /// </summary>
        public string SourceTooltip
        {
            get;
            set;
        }

        public string TargetTooltip
        {
            get;
            set;
        }

        public string TextTooltip
        {
            get;
            set;
        }

        private int m_PasteOption;
        /// <summary>
        /// Paste Option
        /// </summary>
        public int PasteOption
        {
            // Notifies on every assignment, including one that repeats the current value.
            set
            {
                m_PasteOption = value;
                OnNotifyPropertyChanged("PasteOption");
            }
            get
            {
                return m_PasteOption;
            }
        }

        private bool m_IsContainText;
        /// <summary>
        /// Has text or not
        /// </summary>
        public bool IsContainText
        {

            set
            {
                m_IsContainText = value;
                OnNotifyPropertyChanged("IsContainText");
            }
            get
            {
                return m_IsContainText;
            }
        }

        public HslSmartTagModel():base()
        {
            // Each image comes from the engine's image manager in the Hsl category and is counted
            // once by its setter.
            this.SourceImage = Hsl.Controls.HslControlEngineSite.Instance.Engine.ImageManager.GetImage("smarttag_source.png", Talretec.Controls.Manager.ImageCategory.Hsl);
            this.TargetImage = Hsl.Controls.HslControlEngineSite.Instance.Engine.ImageManager.GetImage("smarttag_target.png", Talretec.Controls.Manager.ImageCategory.Hsl);
            this.TextImage = Hsl.Controls.HslControlEngineSite.Instance.Engine.ImageManager.GetImage("smarttag_text.png", Talretec.Controls.Manager.ImageCategory.Hsl);

            // Tooltip text comes from string resources of the same engine.
            this.SourceTooltip = Hsl.Controls.HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_ORIGINAL_INSTANT_OPTION_TOOLTIP");
            this.TargetTooltip = Hsl.Controls.HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_CURRENT_INSTANT_OPTION_TOOLTIP");
            this.TextTooltip = Hsl.Controls.HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_ONLY_TEXT_INSTANT_OPTION_TOOLTIP");
        }

        #region 
        /// <summary>
        /// To Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// will judge if it is disposed
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// to dispose
        /// </summary>
        /// <param name="disposing">disposing or not</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Nulling through the setters disposes each image still held; the disposed flag
                // stops a second pass.
                SourceImage = null;
                TargetImage = null;

                TextImage = null;
            }

            disposed = true;
        }

        #endregion


        /// <summary>
        /// Occur when the property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoke this method to notify that the property has changed.
        /// </summary>
        /// <param name="propertyName">PropertyName</param>
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            // The event is null while nobody has subscribed, so the call is guarded.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Releases the images the same way Dispose does, but leaves the model usable: later
        /// assignments count new images again. Repeat calls are harmless, because assigning null
        /// over null does nothing.
        /// </summary>
        public void CleanImage()
        {
            this.SourceImage = null;
            this.TargetImage = null;
            this.TextImage = null;
        }
    }
}
