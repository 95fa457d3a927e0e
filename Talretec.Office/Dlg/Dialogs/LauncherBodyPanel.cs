using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Base of the launcher's body panels (Launcher.SetBodyPanel). The panel's layout file is
    /// loaded when the panel first shows (OninitPanel); OnLoaded runs each time it shows.
    /// </summary>
    public abstract class LauncherBodyPanel : UserControl, IDisposable
    {
        private readonly string uxXmlFile;
        private View contentView;
        private bool isInitPanel;
        private bool disposed;

        /// <param name="uxXmlFile">The panel's layout file; null when the derived panel builds its
        /// content itself.</param>
        protected LauncherBodyPanel(Engine engine, string uxXmlFile)
        {
            Engine = engine;
            this.uxXmlFile = uxXmlFile;
            Loaded += new RoutedEventHandler(panel_Loaded);
        }

        public Engine Engine { get; private set; }

        /// <summary>
        /// The view of the panel's content, once loaded.
        /// </summary>
        protected View ContentView
        {
            get { return contentView; }
            set
            {
                contentView = value;
                Content = value != null ? value.GetNativeImpl() : null;
            }
        }

        /// <summary>
        /// A control of the panel's content by id, or null.
        /// </summary>
        public ITalretecView Find(string id)
        {
            return contentView != null ? contentView.Find(id, true) : null;
        }

        /// <summary>
        /// Runs once, when the panel first shows: loads the layout file.
        /// </summary>
        protected virtual void OninitPanel()
        {
            if (string.IsNullOrEmpty(uxXmlFile) == false && Engine.FrameSite != null)
            {
                ContentView = Engine.FrameSite.LoadView(uxXmlFile, ContainerType.Launcher);
            }
        }

        /// <summary>
        /// Runs each time the panel shows: brings the controls up to date.
        /// </summary>
        protected virtual void OnLoaded()
        {
            if (contentView != null)
            {
                contentView.Update(-1);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Loaded -= new RoutedEventHandler(panel_Loaded);
                Content = null;
                if (contentView != null)
                {
                    contentView.Dispose();
                    contentView = null;
                }
                Engine = null;
            }
            disposed = true;
        }

        private void panel_Loaded(object sender, RoutedEventArgs e)
        {
            if (isInitPanel == false)
            {
                isInitPanel = true;
                OninitPanel();
            }
            OnLoaded();
        }
    }
}
