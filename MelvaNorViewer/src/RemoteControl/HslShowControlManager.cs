/*
 * Managed site for the native show-control manager, built with its owner frame.
 * CreateShowControlManager asks the frame proxy for a native show-control manager proxy and
 * registers this object as that proxy's site. Each query and DispatchEvent forwards to the proxy
 * when it exists; before creation or after Dispose they return a default (false, 0, null or
 * nothing) instead of throwing. Dispose releases the proxy first and then asks the frame proxy to
 * destroy the native manager, clearing each reference so a repeated Dispose skips both steps.
 * Notification and StatusChangeNotification ignore their arguments, and IsConnectRemoteService
 * always returns false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HslAppModule;

namespace Hsl.RemoteControl  
{
    public sealed class HslShowControlManager : IHslShowControlManagerSiteCli  
    {
         #region Member variables
        private HslFrame ownerFrame = null;
        private HslFrameProxy frameProxy = null;
        #endregion

        #region Property
        private HslAppModule.HslShowControlManagerProxy _showControlProxy;
        /// <summary>
        /// Set only by CreateShowControlManager and cleared by Dispose; null means no native
        /// manager is available.
        /// </summary>
        public HslShowControlManagerProxy showControlProxy
        {
            get
            {
                return this._showControlProxy;
            }
            private set
            {
                this._showControlProxy = value;
            }
        }
        #endregion  //property

        #region Constructors
         public HslShowControlManager(HslFrame owner)  
        {
            this.ownerFrame = owner;
        } //HslShowControlManager

        #endregion  //Constructors

        #region Member functions

        public void Notification(int state)  
        {
        }

        public void StatusChangeNotification(int state, int data)  
        {
        }

        public bool IsConnectRemoteService()  
        {
            return false;
        }

        #endregion  //Member functions
        #region AddProxy

        /// <summary>
        /// The frame proxy is kept because Dispose needs it later to destroy the native manager.
        /// </summary>
        public void CreateShowControlManager(HslAppModule.HslFrameProxy FrameProxy)  
        {
            frameProxy = FrameProxy;
            
            this.showControlProxy = this.frameProxy.CreateNativeShowControlManager();
            this.showControlProxy.SetShowControlManagerSite(this);
        }

        /// <summary>
        /// The proxy is disposed before DestroyShowControlManager runs on the frame proxy, and each
        /// reference is nulled once it has been used.
        /// </summary>
        public void Dispose()
        {
            if (this.showControlProxy != null)  
            {
                this.showControlProxy.Dispose();
                this.showControlProxy = null;
            }

            if (this.frameProxy != null)  
            {
                this.frameProxy.DestroyShowControlManager();
                this.frameProxy = null;
            }
        }
        #endregion
        #region EventHandler

        #endregion
        #region ShowControlManagerProxy Function

        public bool IsShowRunning()  
        {
            if (this.showControlProxy == null)
                return false;

            return this.showControlProxy.IsShowRunning();
        }

        public int GetPageCount()  
        {
            if (this.showControlProxy == null)
                return 0;

            return this.showControlProxy.GetPageCount();
        }

        public int GetWorkingPageIndex()  
        {
            if (this.showControlProxy == null)
                return 0;

            return this.showControlProxy.GetWorkingPageIndex();
        }

        /// <summary>
        /// isWidth chooses which dimension the proxy returns; the result is 0 when there is no
        /// proxy.
        /// </summary>
        public int GetViewSize(bool isWidth)  
        {
            if (this.showControlProxy == null)
                return 0;

            return this.showControlProxy.GetViewSize(isWidth);
        }

        /// <summary>
        /// Returns null, not an empty string, when there is no proxy, so callers have to handle
        /// null.
        /// </summary>
        public string GetPageGuidString(int pageIndex)  
        {
            if (this.showControlProxy == null)
                return null;

            return this.showControlProxy.GetPageGuidString(pageIndex);
        }

        public int GetShowBeginIndex()  
        {
            if (this.showControlProxy == null)
                return 0;

            return this.showControlProxy.GetShowBeginIndex();
        }

        /// <summary>
        /// The event is dropped without notice when there is no proxy.
        /// </summary>
        public void DispatchEvent(int eventType, int x, int y)  
        {
            if (this.showControlProxy == null)
                return;

            this.showControlProxy.DispatchEvent(eventType, x, y);
        }

        #endregion
    } // HslShowControlManager
}
