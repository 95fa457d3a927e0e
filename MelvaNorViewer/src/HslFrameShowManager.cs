/*
 * Manages the slide-show parts tied to one frame. The show control manager is built in the
 * constructor and released by Dispose, and the preview view is created on demand and closed by
 * DestroyShowPreview. Dispose clears the frame reference, so frame-based calls made after it do
 * nothing or have no frame to work with.
 */
using Hsl.RemoteControl;
using Hsl.ShowPreview;
using System;

namespace Hsl
{
    public sealed class HslFrameShowManager : IDisposable
    {
        private HslFrame FrameUI { get; set; }

        private HslShowControlManager ShowControlManager { get; set; }

        private ShowPreviewView showPreview = null;

        private bool disposed = false;

        /// <summary>
        /// The frame is stored before the control manager is built, because that step reads the
        /// frame's proxy.
        /// </summary>
        public HslFrameShowManager(HslFrame frame)
        {
            this.FrameUI = frame;
            this.CreateShowControlManager();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes later calls no-ops. The control manager and frame reference are
        /// released only when disposing is true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.ShowControlManager != null)
                {
                    this.ShowControlManager.Dispose();
                    this.ShowControlManager = null;
                }

                this.FrameUI = null;
            }

            this.disposed = true;
        }
        
        /// <summary>
        /// The preview view is made once for the frame and reused, and Create runs on every call
        /// with the given RTL and fixed flags.
        /// </summary>
        public void CreateShowPreview(bool bRTL, bool bFixed)
        {
            if (this.showPreview == null)
            {
                this.showPreview = new ShowPreviewView(FrameUI);
            }

            this.showPreview.Create(bRTL, bFixed);
        }
        
        /// <summary>
        /// Closes and then disposes the preview view and clears the field, so the next
        /// CreateShowPreview builds a new one.
        /// </summary>
        public void DestroyShowPreview()
        {
            if (this.showPreview != null)
            {
                this.showPreview.Close();
                this.showPreview.Dispose();
                this.showPreview = null;
            }
        }

        public void StopPreviewShow()
        {
            if (this.FrameUI != null)
            {
                this.FrameUI.StopPreviewShow();
            }
        }
        
        /// <summary>
        /// The manager is built only once, but its setup against the frame proxy runs again on
        /// every call.
        /// </summary>
        public void CreateShowControlManager()
        {
            if (this.ShowControlManager == null)
            {
                this.ShowControlManager = new HslShowControlManager(FrameUI);
            }

            this.ShowControlManager.CreateShowControlManager(FrameUI.FrameProxy);
        }

        public HslShowControlManager GetShowControlManager()
        {
            return this.ShowControlManager;
        }
    }
}
