using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Foundation.InternalInterface;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 앱 정보 목록
    /// </summary>
    public sealed class AppInfoList : Widget
    {
        #region Fields
        /// <summary>
        /// Created on first use by GetImpl, which also hooks its four events. Dispose unhooks them
        /// and then drops the instance.
        /// </summary>
        private AppInfoListImpl impl = null;
        private bool disposed = false;
        #endregion

        #region Properties
        /// <summary>
        /// Item의 원본 DataSource
        /// </summary>
        public DataSource ItemsSource
        {
            get
            {
                return this.GetImpl().ItemsSource as DataSource;
            }
            set
            {
                // The lock stays set while the source is swapped, so impl_Commanding neither runs
                // the Done_Click command nor raises Commanding for changes this assignment causes.
                this.IsEventLock = true;

                // Assigning the same source again does nothing, so its RefCount is not raised
                // twice.
                if (this.ItemsSource != value)
                {
                    // The outgoing source is disposed before the new one reaches impl, and only
                    // the incoming one gets its RefCount incremented. Assigning null just disposes
                    // the old source.
                    if (this.ItemsSource != null)
                        this.ItemsSource.Dispose();

                    this.GetImpl().ItemsSource = value;

                    if (this.ItemsSource != null)
                        ++this.ItemsSource.RefCount;
                }

                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// 현재 선택한 Item Index
        /// </summary>
        public int SelectedIndex
        {
            get { return this.GetImpl().SelectedIndex; }
            set { this.GetImpl().SelectedIndex = value; }
        }

        /// <summary>
        /// 현재 선택한 Item (DataRowView)
        /// </summary>
        public object SelectedItem
        {
            get { return this.GetImpl().SelectedItem; }
            set { this.GetImpl().SelectedItem = value; }
        }

        /// <summary>
        /// ListItem style
        /// </summary>
        public AppInfoListStyle ListItemStyle
        {
            get { return this.GetImpl().ListItemStyle; }
            set { this.GetImpl().ListItemStyle = value; }
        }
        #endregion

        #region Events
        /// <summary>
        /// command(done)를 받으면 발생
        /// </summary>
        public event EventHandler Commanding;

        /// <summary>
        /// ListViewItem의 왼쪽 버튼이 클릭되면 발생
        /// </summary>
        public event RoutedEventHandler ItemClick;

        /// <summary>
        /// ListViewItem이 더블 클릭되면 발생
        /// </summary>
        public event MouseButtonEventHandler ItemDoubleClick;

        /// <summary>
        /// ListViewItem 오른쪽 버튼이 클릭되면 발생
        /// </summary>
        public event MouseButtonEventHandler ItemRightButtonClick;
        #endregion

        #region Constructors
        private AppInfoList(Engine engine)
          : base(engine)
        {
        }

        /// <summary>
        /// Widget을 생성 할때는 반드시 Create 함수를 이용해야 합니다.
        /// </summary>
        public static AppInfoList Create(Engine engine)
        {
            // The constructor is private, so every instance goes through Init right after
            // construction.
            AppInfoList newObject = new AppInfoList(engine);
            newObject.Init();

            return newObject;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// ~ 소멸자는 Dispose 로 전경됨
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                this.UnregisterEvent();

                // This must run before impl is released. The setter reads ItemsSource through
                // GetImpl, which would build a fresh impl if impl were already null.
                this.ItemsSource = null;

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 등록한 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.Commanding -= new EventHandler(impl_Commanding);
                this.impl.ItemClick -= new RoutedEventHandler(Impl_ItemClick);
                this.impl.ItemDoubleClick -= new MouseButtonEventHandler(Impl_ItemDoubleClick);
                this.impl.ItemRightButtonClick -= new MouseButtonEventHandler(Impl_ItemRightButtonClick);
            }

            this.Commanding = null;
            this.ItemClick = null;
            this.ItemDoubleClick = null;
            this.ItemRightButtonClick = null;
        }

        /// <summary>
        /// 특정 위치에 위치한 ITalretecView를 반환합니다.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            // AppInfoList의 하위에 view가 없으므로 null을 반환합니다.
            return null;
        }

        /// <summary>
        /// Widget이 업데이트되어야 할때 발생
        /// </summary>
        public override void Update(int flag)
        {
            // A list that is not Visible skips the base update entirely.
            if (this.Visibility != AttrType.Visibility.Show)
                return;

            base.Update(flag);
        }

        /// <summary>
        /// core control 객체를 반환합니다. UIElement 이어야 합니다.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }
        #endregion

        #region Methods
        /// <summary>
        /// 실제 생성되는 UI를 반환
        /// </summary>
        private AppInfoListImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new AppInfoListImpl(this.Engine);
                // Handlers are added only when impl is first built; UnregisterEvent removes the
                // same four.
                this.impl.Commanding += new EventHandler(impl_Commanding);
                this.impl.ItemClick += new RoutedEventHandler(Impl_ItemClick);
                this.impl.ItemDoubleClick += new MouseButtonEventHandler(Impl_ItemDoubleClick);
                this.impl.ItemRightButtonClick += new MouseButtonEventHandler(Impl_ItemRightButtonClick);

            }
            return this.impl;
        }

        /// <summary>
        /// List Item의 마우스 왼쪽 버튼이 클릭되면 발생
        /// </summary>
        private void Impl_ItemClick(object sender, RoutedEventArgs e)
        {
            if (this.ItemClick != null)
                this.ItemClick(sender, e);
        }

        /// <summary>
        /// List Item의 마우스 왼쪽 버튼이 더블 클릭되면 발생
        /// </summary>
        private void Impl_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.ItemDoubleClick != null)
                this.ItemDoubleClick(sender, e);
        }

        /// <summary>
        /// List Item의 마우스 오른쪽 버튼이 클릭되면 발생
        /// </summary>
        private void Impl_ItemRightButtonClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.ItemRightButtonClick != null)
                this.ItemRightButtonClick(sender, e);
        }

        /// <summary>
        /// impl에서 command가 발생하면 처리
        /// </summary>
        private void impl_Commanding(object sender, EventArgs e)
        {
            // A command first goes to the engine's actor manager as a Done_Click run carrying the
            // selected index, then to Commanding subscribers. Both are skipped while IsEventLock
            // is set.
            if (!this.IsEventLock && this.CommandRef != null)
            {
                RunEventArgs runEventArgs = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
                runEventArgs.AddedDatas.Add(this.GetImpl().SelectedIndex);
                this.Engine.ActorManager.Run(runEventArgs, null);
            }

            if (!this.IsEventLock && this.Commanding != null)
                this.Commanding(this, e);
        }
        #endregion
    }
}
