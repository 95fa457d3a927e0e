/*
 * Wraps a comment tree control as a host widget: every member reaches the control through GetImpl,
 * which creates it on first use and subscribes the eight item-event handlers. Each handler narrows
 * the sender (or, for selection, the new value) to a LanneliaCommentItem and passes it with a
 * command type to OnCommanding. OnCommanding packs the item's index and, for finished edits, its
 * text into RunEventArgs and runs them through Engine.ActorManager. IsEventLock lives on the
 * control and is shared by both sides: AddItem, HoverCommentIndex and SelectionCommentIndex set it
 * while they change items, so changes they cause are not reported back, and OnCommanding holds it
 * while a command runs. Dispose unhooks the handlers before disposing the control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Lannelia.Controls.Widget;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Widget wrapper around a lazily created LanneliaCommentTreeViewImpl; it turns the tree's item
    /// events into host commands run through Engine.ActorManager.
    /// </summary>
    public class LanneliaCommentTreeView : Talretec.Controls.Widgets.Widget
    {
        /// <summary>
        /// Created by the first GetImpl call and set back to null by Dispose; reach it through
        /// GetImpl so the event handlers are attached.
        /// </summary>
        private LanneliaCommentTreeViewImpl m_Impl;
        /// <summary>
        /// Reads and writes the control's dependency property, so asking for it creates the
        /// control; OnCommanding passes it to ActorManager.SetRunningSourceType before each run.
        /// </summary>
        public ContainerType ContainerType
        {
            get
            {
                return GetImpl().ContainerType;
            }
            set
            {
                GetImpl().ContainerType = value;
            }
        }
        /// <summary>
        /// Starts as true and changes only through its setter or SetReloadFlag; nothing in this
        /// class reads it.
        /// </summary>
        public bool NeedReload { get; set; } = true;

        /// <summary>
        /// Forwards to the control's flag, the one the control checks before raising collapse and
        /// expand events and OnCommanding checks before running a command.
        /// </summary>
        public bool IsEventLock
        {
            get { return GetImpl().IsEventLock; }
            set { GetImpl().IsEventLock = value; }
        }

        private bool disposed = false;

        public LanneliaCommentTreeView(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// Always returns null, whatever id and descendant are, so lookups by id find nothing
        /// inside this widget.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// The disposed flag makes a second call do nothing; handlers are removed before the
        /// control is disposed so the control keeps no delegates pointing back at this widget.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();

                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// The delegates built here target the same methods on the same instance as those added in
        /// GetImpl, so they compare equal and each subscription is removed.
        /// </summary>
        private void UnregisterEvent()
        {
            if (m_Impl != null)
            {
                m_Impl.SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(impl_SelectedItemChanged);
                m_Impl.MouseEnterCommentItemEvent -= new EventHandler(impl_MouseEnterCommentItemEvent);
                m_Impl.MouseLeaveCommentItemEvent -= new EventHandler(impl_MouseLeaveCommentItemEvent);
                m_Impl.DoneEditCommentText -= new EventHandler(impl_DoneEditCommentText);
                m_Impl.DoneAddChildComment -= new EventHandler(impl_DoneAddChildComment);
                m_Impl.OnRemoveCommentItem -= new EventHandler(impl_OnRemoveCommentItem);
                m_Impl.OnCollapsedItem -= new EventHandler(impl_OnCollapsedItem);
                m_Impl.OnExpandedItem -= new EventHandler(impl_OnExpandedItem);
            }
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Saves the lock, locks, adds, then restores the saved value rather than clearing it, so a
        /// call made while a command holds the lock leaves it held.
        /// </summary>
        public void AddItem(LanneliaCommentItem item)
        {
            var pre = GetImpl().IsEventLock;
            GetImpl().IsEventLock = true;

            GetImpl().Items.Add(item);

            GetImpl().IsEventLock = pre;
        }

        /// <summary>
        /// Passes the host's index pair to every top-level item under the lock, so hover state the
        /// items set from it is not sent back to the host as a new command.
        /// </summary>
        public void HoverCommentIndex(KeyValuePair<int, int> index)
        {
            var pre = GetImpl().IsEventLock;
            GetImpl().IsEventLock = true;

            foreach (var item in GetImpl().Items)
            {
                var lanneliaCommentItem = item as LanneliaCommentItem;
                if (lanneliaCommentItem != null)
                {
                    lanneliaCommentItem.HoverCommentIndex(index);
                }
            }

            GetImpl().IsEventLock = pre;
        }

        /// <summary>
        /// Same save, lock and restore pattern as HoverCommentIndex, used to mirror a selection
        /// made by the host.
        /// </summary>
        public void SelectionCommentIndex(KeyValuePair<int, int> index)
        {
            var pre = GetImpl().IsEventLock;
            GetImpl().IsEventLock = true;

            foreach (var item in GetImpl().Items)
            {
                var lanneliaCommentItem = item as LanneliaCommentItem;
                if (lanneliaCommentItem != null)
                {
                    lanneliaCommentItem.SelectionCommentIndex(index);
                }
            }

            GetImpl().IsEventLock = pre;
        }

        /// <summary>
        /// Does nothing when nothing is selected or the selection is not a LanneliaCommentItem.
        /// </summary>
        public void EditCommentItem()
        {
            var pItem = GetImpl().SelectedItem as LanneliaCommentItem;
            if (pItem != null)
            {
                pItem.EditComment();
            }
        }

        /// <summary>
        /// Focusing the item draws keyboard focus away from the editor inside it; when no text
        /// editing is going on, nothing changes.
        /// </summary>
        public void EditExitCommentItem()
        {
            var pItem = GetImpl().SelectedItem as LanneliaCommentItem;
            if (pItem == null) return;

            if (pItem.IsTextEditing())
                pItem.Focus();
        }

        public void SetReloadFlag(bool val)
        {
            this.NeedReload = val;
        }

        /// <summary>
        /// Returns (-1, -1) when nothing, or something other than a comment item, is selected;
        /// callers should test for that pair before using it.
        /// </summary>
        public KeyValuePair<int, int> GetSelectedCommentIndex()
        {
            var pItem = GetImpl().SelectedItem as LanneliaCommentItem;
            if (pItem != null)
            {
                return pItem.GetCommentIndex();
            }
            return new KeyValuePair<int, int>(-1, -1);
        }

        /// <summary>
        /// The first call builds the control and subscribes all eight handlers; later calls return
        /// the same instance.
        /// </summary>
        public LanneliaCommentTreeViewImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new LanneliaCommentTreeViewImpl();
                m_Impl.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(impl_SelectedItemChanged);
                m_Impl.MouseEnterCommentItemEvent += new EventHandler(impl_MouseEnterCommentItemEvent);
                m_Impl.MouseLeaveCommentItemEvent += new EventHandler(impl_MouseLeaveCommentItemEvent);
                m_Impl.DoneEditCommentText += new EventHandler(impl_DoneEditCommentText);
                m_Impl.DoneAddChildComment += new EventHandler(impl_DoneAddChildComment);
                m_Impl.OnRemoveCommentItem += new EventHandler(impl_OnRemoveCommentItem);
                m_Impl.OnCollapsedItem += new EventHandler(impl_OnCollapsedItem);
                m_Impl.OnExpandedItem += new EventHandler(impl_OnExpandedItem);
            }
            return m_Impl;
        }

        /// <summary>
        /// Scrolls first so the new selection is in view, then reports it; a NewValue that is null,
        /// as when the selection is cleared, sends no command.
        /// </summary>
        public void impl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            GetImpl().ScrollAdjust();

            var pItem = e.NewValue as LanneliaCommentItem;
            if (pItem != null)
            {
                this.OnCommanding(CommandType.SelectionChanged, pItem);
            }
        }

        /// <summary>
        /// The control raises this with the comment item as sender; any other sender is ignored.
        /// </summary>
        public void impl_MouseEnterCommentItemEvent(object sender, EventArgs e)
        {
            var pItem = sender as LanneliaCommentItem;
            if (pItem != null)
            {
                this.OnCommanding(CommandType.HoverChanged, pItem);
            }
        }

        public void impl_MouseLeaveCommentItemEvent(object sender, EventArgs e)
        {
            var pItem = sender as LanneliaCommentItem;
            if (pItem != null)
            {
                this.OnCommanding(CommandType.HoverOutChanged, pItem);
            }
        }

        public void impl_DoneEditCommentText(object sender, EventArgs e)
        {
            var pItem = sender as LanneliaCommentItem;
            if (pItem != null)
            {
                this.OnCommanding(CommandType.DoneCommentText, pItem);
            }
        }

        public void impl_DoneAddChildComment(object sender, EventArgs e)
        {
            var pItem = sender as LanneliaCommentItem;
            if (pItem != null)
            {
                this.OnCommanding(CommandType.DoneCommentReply, pItem);
            }
        }

        public void impl_OnRemoveCommentItem(object sender, EventArgs e)
        {
            var pItem = sender as LanneliaCommentItem;
            if (pItem != null)
            {
                this.OnCommanding(CommandType.CommentRemoveRequest, pItem);
            }
        }

        /// <summary>
        /// Collapse reaches here only while the control's lock is off, since CommentItemOnCollapsed
        /// checks it before raising the event.
        /// </summary>
        public void impl_OnCollapsedItem(object sender, EventArgs e)
        {
            var @event = sender as LanneliaCommentItem;
            if (@event != null)
            {
                this.OnCommanding(CommandType.CollapseStateChange, @event);
            }
        }

        public void impl_OnExpandedItem(object sender, EventArgs e)
        {
            var @event = sender as LanneliaCommentItem;
            if (@event != null)
            {
                this.OnCommanding(CommandType.ExpandStateChange, @event);
            }
        }

        /// <summary>
        /// Returns at once when locked, so a command raised while another is running, or during
        /// host-driven changes, never nests.
        /// </summary>
        public void OnCommanding(CommandType commandType, LanneliaCommentItem commentItem)
        {
            if (GetImpl().IsEventLock) return;

            // Held during Run so events raised while the host reacts are dropped; clearing it to
            // false afterwards matches its value on entry, since a locked call has already
            // returned.
            GetImpl().IsEventLock = true;

            // With no CommandRef or no item, nothing runs, but the lock is still taken and
            // released.
            if (this.CommandRef != null && commentItem != null)
            {
                var args = new RunEventArgs(Engine, this, CommandType.SelectionChanged, null);
                args.CommandType = commandType;

                // AddedDatas always starts with the comment index when anything is added, so the
                // host finds the index at position 0 and, for finished text or reply, the text at
                // position 1; SelectionChanged and HoverOutChanged carry no added data.
                if (commandType == CommandType.HoverChanged)
                {
                    args.AddedDatas.Add(commentItem.GetCommentIndex());
                }
                else if (commandType == CommandType.DoneCommentText)
                {
                    args.AddedDatas.Add(commentItem.GetCommentIndex());
                    args.AddedDatas.Add(commentItem.GetCommentText());
                }
                else if (commandType == CommandType.DoneCommentReply)
                {
                    args.AddedDatas.Add(commentItem.GetCommentIndex());
                    args.AddedDatas.Add(commentItem.GetReplyText());
                }
                else if (commandType == CommandType.CommentRemoveRequest)
                {
                    args.AddedDatas.Add(commentItem.GetCommentIndex());
                }
                else if (commandType == CommandType.CollapseStateChange)
                {
                    args.AddedDatas.Add(commentItem.GetCommentIndex());
                }
                else if (commandType == CommandType.ExpandStateChange)
                {
                    args.AddedDatas.Add(commentItem.GetCommentIndex());
                }

                Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                Engine.ActorManager.Run(args, null);
            }

            GetImpl().IsEventLock = false;
        }
    }
}
