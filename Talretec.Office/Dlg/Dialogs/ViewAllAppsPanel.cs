/*
 * Builds a scrollable page with two app lists, office apps and utilities, each headed by a
 * localized title. Both lists take their items from one LauncherManager created when the panel
 * initialises, and share one handler that passes the picked item of whichever list raised
 * Commanding to ExecuteAppWithType. The lists are refreshed on each load, and Dispose unhooks and
 * disposes them before the manager.
 */
using System;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The launcher's "all apps" page: the office apps and the utilities of the suite. Picking
    /// one runs, downloads or installs it, as the launcher manager decides.
    /// </summary>
    public class ViewAllAppsPanel : LauncherBodyPanel
    {
        private LauncherManager launcherManager;
        private AppInfoList officeApps;
        private AppInfoList utilityApps;
        private bool disposed;

        public ViewAllAppsPanel(Engine engine)
            : base(engine, null)
        {
        }

        /// <summary>
        /// Builds the two lists from the launcher manager's app data.
        /// </summary>
        protected override void OninitPanel()
        {
            base.OninitPanel();

            // The manager is created, initialised and its app service started before either list
            // reads a data source from it.
            launcherManager = new LauncherManager(Engine);
            launcherManager.Init();
            launcherManager.AppServiceStart();

            officeApps = AppInfoList.Create(Engine);
            officeApps.Id = "IDC_OfficeApps";
            officeApps.ItemsSource = launcherManager.GetOfficeDataSource();
            officeApps.Commanding += new EventHandler(appList_Commanding);

            utilityApps = AppInfoList.Create(Engine);
            utilityApps.Id = "IDC_UtilityApps";
            utilityApps.ItemsSource = launcherManager.GetUtilityDataSource();
            utilityApps.Commanding += new EventHandler(appList_Commanding);

            // Headers and lists are stacked in the order office title, office list, utility title,
            // utility list; the StackPanel holds the lists' native WPF elements, not the widgets
            // themselves.
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBlock() { Text = Engine.StringManager.GetString("IDS_OfficeApps", false) });
            panel.Children.Add(officeApps.GetNativeImpl());
            panel.Children.Add(new TextBlock() { Text = Engine.StringManager.GetString("IDS_UtilityApps", false) });
            panel.Children.Add(utilityApps.GetNativeImpl());
            // The vertical scroll bar appears only when the four stacked items are taller than the
            // panel.
            Content = new ScrollViewer() { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (officeApps != null)
            {
                officeApps.Update(-1);
            }
            if (utilityApps != null)
            {
                utilityApps.Update(-1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (officeApps != null)
                {
                    // Each list is unhooked before it is disposed, and the manager goes last,
                    // after both lists that took their items from it.
                    officeApps.Commanding -= new EventHandler(appList_Commanding);
                    officeApps.Dispose();
                    officeApps = null;
                }
                if (utilityApps != null)
                {
                    utilityApps.Commanding -= new EventHandler(appList_Commanding);
                    utilityApps.Dispose();
                    utilityApps = null;
                }
                if (launcherManager != null)
                {
                    launcherManager.Dispose();
                    launcherManager = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void appList_Commanding(object sender, EventArgs e)
        {
            AppInfoList list = sender as AppInfoList;
            // The sender tells which list was used; nothing runs when that list has no selection
            // or the panel is disposed and the manager cleared.
            if (list == null || list.SelectedItem == null || launcherManager == null)
            {
                return;
            }
            launcherManager.ExecuteAppWithType(list.SelectedItem);
        }
    }
}
