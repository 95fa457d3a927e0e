/*
 * Provides the timeline ruler: a widget that creates a list control on demand, holding ruler rows.
 * Each row is a LanneliaAnimationTimelineRulerItem whose template supplies a scroll viewer and a
 * LanneliaTimeLineRulerControl. When a row's template is applied, the row seeds its ruler control
 * with a fixed start date and a single one-second item named "Thumb". The widget forwards scale,
 * scroll and playback-position calls to the row at index 0 only. The list control keeps a
 * reference to the timeline list and returns that list's notifier as its own.
 * GetAnimScrollPosition turns the thumb position into an offset within the visible area, which the
 * timeline list uses to place its progress line.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    // Ruler Item
    public class LanneliaAnimationTimelineRulerItem : ListBoxItem
    {
        /// <summary>
        /// Fixed origin of the ruler. StartDate and the thumb item's times are built from it, so
        /// the thumb spans 0 to 1000 milliseconds after this instant.
        /// </summary>
        private static readonly DateTime currentDate = new DateTime(2016, 1, 1, 0, 0, 0);

        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Scale stored on the row. It is applied to the ruler control by SetSecondsScale and again
        /// in OnApplyTemplate.
        /// </summary>
        public double UnitSize { get; set; }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(LanneliaAnimationTimelineRulerItem), new PropertyMetadata(null));

        /// <summary>
        /// Overriding the default style key makes WPF look up a style keyed to this type instead of
        /// the ListBoxItem style.
        /// </summary>
        static LanneliaAnimationTimelineRulerItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaAnimationTimelineRulerItem), new FrameworkPropertyMetadata(typeof(LanneliaAnimationTimelineRulerItem)));
        }

        public LanneliaAnimationTimelineRulerItem()
            : base()
        {

        }

        #region Dispose
        private bool disposed = false;

        public virtual void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Drops the scroll reference and disposes the ruler control once. The disposed flag makes
        /// later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {

                scroll = null;
                if (timelineRuler != null)
                {
                    timelineRuler.Dispose();
                    timelineRuler = null;
                }
                
            }


            disposed = true;
        }
        #endregion
        private ScrollViewer scroll;
        private LanneliaTimeLineRulerControl timelineRuler;

        /// <summary>
        /// Once OnApplyTemplate has run, scroll holds the part named "TimelineRulerScroll". This
        /// lookup by "TimelineBarScroll" runs only while the field is still null.
        /// </summary>
        public ScrollViewer GetScroll()
        {
            if (scroll == null)
            {
                scroll = this.GetTemplateChild("TimelineBarScroll") as ScrollViewer;
            }
            return scroll;
        }
        public LanneliaTimeLineRulerControl GetTimelineRulerControl()
        {
            if (timelineRuler == null)
            {
                timelineRuler = this.GetTemplateChild("TimeLineRuler") as LanneliaTimeLineRulerControl;
            }
            return timelineRuler;
        }

        /// <summary>
        /// When the ruler control has not been found yet, the value is only stored, and
        /// OnApplyTemplate applies it later.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            UnitSize = size;
            if (timelineRuler != null)
            {
                timelineRuler.UnitSize = UnitSize;
            }
        }



        /// <summary>
        /// Runs each time the template is applied. It re-reads both parts and gives the ruler
        /// control a new one-item list. The template must contain a LanneliaTimeLineRulerControl
        /// named "TimeLineRuler", since timelineRuler is used without a null check.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            scroll = this.GetTemplateChild("TimelineRulerScroll") as ScrollViewer;

            timelineRuler = this.GetTemplateChild("TimeLineRuler") as LanneliaTimeLineRulerControl;

            TimeLineData item = new TimeLineData()
            {
                StartTime = currentDate.AddMilliseconds(0),
                EndTime = currentDate.AddMilliseconds(1000),
                Name = "Thumb"
            };
            System.Collections.ObjectModel.ObservableCollection<ITimeLineDataItem> itemList = new System.Collections.ObjectModel.ObservableCollection<ITimeLineDataItem>();
            

            itemList.Add(item);
            timelineRuler.StartDate = currentDate;
            timelineRuler.Items = itemList;
            timelineRuler.UnitSize = UnitSize;

        }

    }

    /// <summary>
    /// List control behind LanneliaAnimationTimelineRuler. Disposing it disposes every ruler row it
    /// holds.
    /// </summary>
    public sealed class LanneliaAnimationTimelineRulerImpl : ListBox, IDisposable
    {

        static LanneliaAnimationTimelineRulerImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaAnimationTimelineRulerImpl), new FrameworkPropertyMetadata(typeof(LanneliaAnimationTimelineRulerImpl)));
        }

        public LanneliaAnimationTimelineRulerImpl()
            : base()
        {

        }

        #region Dispose
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Clears the selection, disposes each row, empties the list and drops the timeline
        /// reference. The foreach cast requires every entry to be a
        /// LanneliaAnimationTimelineRulerItem.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            
            if (disposing)
            {
                if (SelectedItems != null && SelectedItems.Count > 0)
                {
                    SelectedItems.Clear();
                }
                if (this.Items != null)
                {
                    foreach (LanneliaAnimationTimelineRulerItem item in Items)
                    {
                        if (item != null)
                        {
                            item.Dispose();
                        }
                    }

                    this.Items.Clear();
                }
                m_Timeline = null;
            }


            disposed = true;
        }
        #endregion

        /// <summary>
        /// Returning null means this list exposes no automation peer to UI Automation.
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }

        private LanneliaAnimationTimelineList m_Timeline = null;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public  void SetTimeline(LanneliaAnimationTimelineList timeline)
        {
            m_Timeline = timeline;
        }

        public LanneliaAnimationTimelineList GetTimeline()
        {
            return m_Timeline;
        }

        /// <summary>
        /// Only row 0 receives the scale.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            LanneliaAnimationTimelineRulerItem item = (LanneliaAnimationTimelineRulerItem)this.Items.GetItemAt(0);
            if (item != null)
            {
                item.SetSecondsScale(size);
            }
        }

        /// <summary>
        /// Returns null until SetTimeline has supplied a timeline list.
        /// </summary>
        public ITimeLineNotify GetNotifier()
        {
            if (m_Timeline != null)
            {
                return m_Timeline.GetNotifier();
            }
            return null;
        }
    }

    public class LanneliaAnimationTimelineRuler : Talretec.Controls.Widgets.Widget
    {
        private LanneliaAnimationTimelineRulerImpl m_Impl = null;

        /// <summary>
        /// AddItem and Clear set this flag on the widget, not on the list control.
        /// </summary>
        public override bool IsEventLock { get; set; }

        public LanneliaAnimationTimelineRuler(Engine engine)
            : base(engine)
        {
        }

        #region Dispose
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
     
            }

            base.Dispose(disposing);
            disposed = true;
        }
        #endregion


        public override Talretec.Foundation.Interface.ITalretecView Find(String id, bool descendant) { return null; }

        public override void Update(int flag)
        {
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show) return;

            if (this.Updater == null) return;
            
            this.Updater.Update(this, flag);
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// ListBox.SelectAll throws in Single selection mode, so it is called only for the
        /// multi-select modes.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {
            GetImpl().Focus();
            if (GetImpl().SelectionMode != SelectionMode.Single)
            {
                GetImpl().SelectAll();
            }

            return base.DoMnemonic();
        }

        private LanneliaAnimationTimelineRulerImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new LanneliaAnimationTimelineRulerImpl();
            }
            return m_Impl;
        }

        public void AddItem(LanneliaAnimationTimelineRulerItem item)
        {
            this.IsEventLock = true;
            GetImpl().Items.Add(item);
            this.IsEventLock = false;
        }

        public void Clear()
        {
            this.IsEventLock = true;
            GetImpl().Items.Clear();
            this.IsEventLock = false;
        }

        public int GetCount()
        {
            return GetImpl().Items.Count;
        }

        public void SetTimeline(LanneliaAnimationTimelineList timeline)
        {
            GetImpl().SetTimeline(timeline);
        }

        public LanneliaAnimationTimelineList GetTimeline()
        {
            return GetImpl().GetTimeline();
        }

        public double GetItemWidth()
        {
            return this.ActualWidth;
        }
        public void SetSecondsScale(double size)
        {
            GetImpl().SetSecondsScale(size);
        }

        /// <summary>
        /// Only the first ruler row is scrolled; nothing happens when the ruler is empty or the
        /// row's control is null.
        /// </summary>
        public void UpdateScrollPosition(double maxWidth, double pos, double deltaX, bool isAbs)
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                LanneliaAnimationTimelineRulerItem item = (LanneliaAnimationTimelineRulerItem)GetImpl().Items.GetItemAt(0);
                if (item != null && item.GetTimelineRulerControl() != null)
                {
                    item.GetTimelineRulerControl().UpdateScrollPos(maxWidth, pos, deltaX, isAbs);
                }
            }
        }

        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                LanneliaAnimationTimelineRulerItem item = (LanneliaAnimationTimelineRulerItem)GetImpl().Items.GetItemAt(0);
                if (item != null && item.GetTimelineRulerControl() != null)
                {
                    item.GetTimelineRulerControl().UpdateAbstractScrollPos(pos, positive);
                }
            }

           
        }

        /// <summary>
        /// Moves the thumb of row 0 to the played time in milliseconds. The list calls this on each
        /// playback tick.
        /// </summary>
        public void UpdateAnimScrollPos(int nPlayedMsec)
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                LanneliaAnimationTimelineRulerItem item = (LanneliaAnimationTimelineRulerItem)GetImpl().Items.GetItemAt(0);
                if (item != null && item.GetTimelineRulerControl() != null)
                {
                    item.GetTimelineRulerControl().UpdateAnimScrollPos(nPlayedMsec);
                }
            }
        }

        /// <summary>
        /// Center of the thumb relative to the visible area: left edge plus half the thumb width,
        /// minus the row's horizontal scroll offset. Example: left 300, width 10 and offset 250
        /// give 55.
        /// </summary>
        public double GetAnimScrollPosition()
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                LanneliaAnimationTimelineRulerItem item = (LanneliaAnimationTimelineRulerItem)GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    LanneliaTimeLineRulerControl rulerCtrl = item.GetTimelineRulerControl();
                    if (rulerCtrl != null)
                    {
                        double thumbWidth = rulerCtrl.GetThumbControlWidth();
                        double halfWidth = thumbWidth / 2;

                        double myOffset = rulerCtrl.GetMyLeft() + halfWidth;
                        myOffset = myOffset - item.GetScroll().HorizontalOffset;
                        // A thumb scrolled past the left edge is pinned to half its width.
                        // Example: offset 400 gives -95, which becomes 5.
                        if (myOffset < 0)
                        {
                            myOffset = thumbWidth/2; ;
                        }
                        return myOffset;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns null when the ruler has no rows or row 0 has no scroll viewer.
        /// OnEndAnimationProgress checks for this before resetting the scroll.
        /// </summary>
        public ScrollViewer GetRulerScroll()
        {
            if(GetImpl().Items != null && GetImpl().Items.Count > 0)
            {
                LanneliaAnimationTimelineRulerItem item = (LanneliaAnimationTimelineRulerItem)GetImpl().Items.GetItemAt(0);
                if (item != null && item.GetScroll() != null)
                {
                    return item.GetScroll();
                }
            }
            return null;
        }
    }
}
