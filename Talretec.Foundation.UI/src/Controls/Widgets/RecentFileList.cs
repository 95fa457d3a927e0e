/*
 * Shows recent files as a captioned list. Load asks the engine's RecentManager for the list,
 * passing this app's name or, when the frame site allows other apps' lists, a null name, and adds
 * one ListBoxItem per file with its RecentFileData kept in the Tag. A user selection then runs the
 * widget's command and raises Commanding, and the command or its handlers read the picked file
 * through SelectedData, CurrentFileInfo or CurrentWebFilePath. GetImpl builds the caption and list
 * on first use, and every member calls it first. IsEventLock keeps Load's own list changes from
 * counting as a pick.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The recent files of the app (or of all apps), newest first. Load refills it from the
    /// recent list; picking a file runs the command and raises Commanding.
    /// </summary>
    public class RecentFileList : Widget
    {
        /// <summary>
        /// Built once by GetImpl: partCaption is docked on top and partList, added last, fills the
        /// rest of the panel.
        /// </summary>
        private DockPanel impl;
        private TextBlock partCaption;
        private ListBox partList;
        private EventHandler commanding;
        private bool disposed;

        public RecentFileList(Engine engine, ContainerType containerType)
            : base(engine)
        {
            this.ContainerType = containerType;
        }

        public string Caption
        {
            get { GetImpl(); return this.partCaption.Text; }
            // A null or empty caption collapses the text block so it takes no room; any other text
            // makes it visible.
            set { GetImpl(); this.partCaption.Text = value ?? string.Empty; this.partCaption.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; }
        }

        /// <summary>
        /// The file picked last, or null.
        /// </summary>
        public RecentFileData SelectedData
        {
            // Items are only ever added as ListBoxItems carrying RecentFileData in the Tag, so any
            // other selection, or none, reads as null.
            get { GetImpl(); return this.partList.SelectedItem is ListBoxItem ? (RecentFileData)((ListBoxItem)this.partList.SelectedItem).Tag : null; }
        }

        /// <summary>
        /// The file picked last, or null (the actors open it).
        /// </summary>
        public RecentFileData CurrentFileInfo
        {
            get { return this.SelectedData; }
        }

        /// <summary>
        /// The path of the file picked last.
        /// </summary>
        public string CurrentWebFilePath
        {
            get { return this.SelectedData != null ? this.SelectedData.PathName : null; }
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        /// <summary>
        /// Refills the list from the recent file list of the app.
        /// </summary>
        public void Load()
        {
            GetImpl();
            // The lock makes partList_SelectionChanged ignore the selection changes raised while
            // the items are cleared and refilled.
            IsEventLock = true;
            this.partList.Items.Clear();
            // A null app name asks the recent manager for the list that is not limited to this
            // app.
            string appName = this.Engine.FrameSite.UseOtherAppRecentFileList ? null : this.Engine.PathManager.AppName;
            List<RecentFileData> files = this.Engine.RecentManager.GetRecentFileListInfos(appName);
            // Caps the shown files at the manager's limit and reads a negative limit as zero: 12
            // files with a limit of 9 show 9, and a limit of -1 shows none.
            int count = Math.Min(files.Count, Math.Max(0, this.Engine.RecentManager.MaxRecentFileCount));
            for (int i = 0; i < count; i++)
            {
                RecentFileData file = files[i];
                // The item text is the 1-based position and the bare file name, e.g. "1
                // report.docx", while the tooltip shows the full path.
                this.partList.Items.Add(new ListBoxItem() { Content = (i + 1) + " " + Path.GetFileName(file.PathName), ToolTip = file.PathName, Tag = file });
            }
            IsEventLock = false;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against a second Dispose; the flag is set only after base.Dispose has run.
            if (this.disposed) return;
            if (disposing && this.partList != null)
            {
                this.partList.SelectionChanged -= partList_SelectionChanged;
                this.partList.Items.Clear();
                // Drops all Commanding subscribers so the disposed widget no longer holds them.
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void partList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection becomes null when the items are cleared; skipping that case keeps it
            // from running the command.
            if (this.IsEventLock || this.partList.SelectedItem == null) return;
            RunCommand();
            if (this.commanding != null)
            {
                this.commanding(this, EventArgs.Empty);
            }
        }

        private DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.partCaption = new TextBlock() { Visibility = System.Windows.Visibility.Collapsed, Margin = new Thickness(2) };
                this.partList = new ListBox() { BorderThickness = new Thickness(0) };
                this.partList.SelectionChanged += partList_SelectionChanged;
                this.impl = new DockPanel();
                DockPanel.SetDock(this.partCaption, Dock.Top);
                this.impl.Children.Add(this.partCaption);
                this.impl.Children.Add(this.partList);
            }
            return this.impl;
        }
    }
}
