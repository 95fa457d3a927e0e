/*
 * Shows a list box of steps with a count line below it. Moving the pointer over a step selects it
 * and every step before it, and the count shows how many are selected. Releasing the left button
 * stores that step's index in SelectedIndex and runs the widget's command. The native elements are
 * built on first use by GetList, so AddItem, GetImpl and GetNativeImpl all work before any layout.
 * Dispose unhooks the two mouse handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The list of steps that can be undone (or redone). Pointing at a step selects it and all
    /// steps before it; a click runs the command for that many steps.
    /// </summary>
    public class UndoRedo : Widget
    {
        /// <summary>
        /// Root panel holding partCount and partList; it stays null until GetList builds it.
        /// </summary>
        private DockPanel impl;
        private ListBox partList;
        private TextBlock partCount;
        private bool disposed;

        public UndoRedo(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The index of the last step chosen; SelectedIndex + 1 steps are run.
        /// </summary>
        public int SelectedIndex { get; set; }

        public void AddItem(string item)
        {
            GetImpl().Add(item);
        }

        public ItemCollection GetImpl()
        {
            GetList();
            return this.partList.Items;
        }

        public override FrameworkElement GetNativeImpl()
        {
            GetList();
            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.partList != null)
            {
                this.partList.MouseMove -= partList_MouseMove;
                this.partList.MouseLeftButtonUp -= partList_MouseLeftButtonUp;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private int IndexAt(Point point)
        {
            // The point is in list coordinates, so each item container is tested in its own space;
            // an item without a container is skipped, and only the vertical position is checked.
            for (int i = 0; i < this.partList.Items.Count; i++)
            {
                ListBoxItem container = this.partList.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                if (container == null) continue;
                Point local = this.partList.TranslatePoint(point, container);
                if (local.Y >= 0 && local.Y < container.ActualHeight) return i;
            }
            return -1;
        }

        private void partList_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            int index = IndexAt(e.GetPosition(this.partList));
            if (index < 0) return;
            this.partList.SelectedItems.Clear();
            // For example, with the pointer over the third item, index is 2, so items 0, 1 and 2
            // are selected and the count shows 3.
            for (int i = 0; i <= index; i++) this.partList.SelectedItems.Add(this.partList.Items[i]);
            this.partCount.Text = (index + 1).ToString();
        }

        private void partList_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int index = IndexAt(e.GetPosition(this.partList));
            // A release outside every item, or while IsEventLock is set, changes nothing and runs
            // no command.
            if (index < 0 || this.IsEventLock) return;
            this.SelectedIndex = index;
            RunCommand();
        }

        private void GetList()
        {
            if (this.impl == null)
            {
                // Multiple selection mode lets the mouse-move handler select a whole range of
                // items at once.
                this.partList = new ListBox() { SelectionMode = SelectionMode.Multiple, MaxHeight = 300 };
                this.partList.MouseMove += partList_MouseMove;
                this.partList.MouseLeftButtonUp += partList_MouseLeftButtonUp;
                this.partCount = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center };
                this.impl = new DockPanel();
                // partCount is added first so partList is the last child and fills the space left
                // above the count.
                DockPanel.SetDock(this.partCount, Dock.Bottom);
                this.impl.Children.Add(this.partCount);
                this.impl.Children.Add(this.partList);
            }
        }
    }
}
