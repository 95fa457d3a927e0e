/*
 * Implements the Radio widget on top of a RadioImpl created on first use, forwarding its
 * properties to that control and turning the control's Checked event into the widget's commanding
 * flow. Group membership comes either from the Radio children of the parent collection or, once a
 * GroupName has been set, from a static registry matched by group name; GetSiblings builds that
 * list and also wires each later sibling's Commanding to the first sibling. IsEventLock is raised
 * around changes made in code, and while it is set the compatibility handling, the command actor
 * and Commanding are skipped, though BindCommanding still fires. An optional sub-panel takes part
 * in find, update, hit-testing and mnemonic focus.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Util;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets {
    /// <summary>
    /// 라이온 Radio 인터페이스의 구현
    /// </summary>
    public sealed class Radio : Widget, ISelectEditable, ICheckable {
		#region Fields

		/// <summary>
		/// Radio 버튼 자체의 구현.
		/// </summary>
		/// <remarks>
		/// Radio는 RadioButton을 사용할 수 없고
		/// Button도 사용할 수 없기 때문에 커스터마이징 해서 구현한다.
		/// </remarks>
		private Native.RadioImpl	impl;

        // 서브트리 패널
        private Panel subPanel = null;

		/// <summary>
		/// Radio 버튼 이벤트 핸들러. Click 등
		/// 
		/// <remarks>이벤트 핸들러 리스트</remarks>
		/// </summary>
		private EventHandler	radio_Commanding = null;
        /// <summary>
        /// Invoked on every pass through OnCommanding, even while IsEventLock is set.
        /// </summary>
        private EventHandler    radio_BindCommanding = null;

        /// <summary>
        /// Static registry shared by all radios: the GroupName setter adds a radio, Dispose removes
        /// it, and being listed switches GetSiblings from parent-based to name-based grouping. The
        /// list keeps each radio referenced until that radio is disposed.
        /// </summary>
        private static List<Radio> RegisterGroupName = new List<Radio>();

        /// <summary>
        /// 이 개체의 관리되는 자원이 <see cref="Radio.Dispose()"/> 호출에 의해 폐기되었는지 확인하는
        /// 값을 가져옵니다.
        /// </summary>
        private bool disposed = false;
		#endregion

		#region Properties

        /// <summary>
        /// Caption.
        /// </summary>
        /// <value>String</value>
        public String Caption{ 
			// Each property goes through GetImpl, so reading or writing any of them creates the
			// native control and attaches its event handlers.
			get{ return GetImpl().Caption; }
			set{ GetImpl().Caption = value; }
		}

        public bool IsGroupStyle
        {
            get{ return GetImpl().IsGroupStyle; }
            set { GetImpl().IsGroupStyle = value; }
        }

        /// <summary>
        /// IsChecked.
        /// </summary>
        /// <value>bool?</value>
		public System.Nullable<bool> IsChecked{ 
			get{ return GetImpl().IsChecked; }
			set { 
                // The lock covers the assignment, so handlers that run during it skip the
                // compatibility handling, the command actor and Commanding.
                IsEventLock = true;
                GetImpl().IsChecked = value; 
                IsEventLock = false;
            }
		}

        /// <summary>
        /// CaptionVisibility.
        /// </summary>
        /// <value>bool</value>
        public bool CaptionVisibility
        {
            // Only Visible reads as true, so Hidden and Collapsed both read as false; writing
            // false stores Collapsed.
            get { return GetImpl().CaptionVisibility == System.Windows.Visibility.Visible; }
            set { GetImpl().CaptionVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        public bool AutoSubPanelEnabled
        {
            get { return GetImpl().AutoSubPanelEnabled; }
            set { GetImpl().AutoSubPanelEnabled = value; }
        }

        /// <summary>
        /// Image.
        /// </summary>
        /// <value>Image</value>
        public Image Image
        {
            get { return GetImpl().Image; }
            set { GetImpl().Image = value; }
        }

        public string GroupName
        {
            get { return GetImpl().GroupName; }
            set
            {
                // Setting any group name, null included, registers the radio, and from then on
                // GetSiblings matches siblings by name instead of by parent.
                GetImpl().GroupName = value;
                // The radio is added only once, so Dispose removes its single entry.
                if (!RegisterGroupName.Contains(this))
                {
                    RegisterGroupName.Add(this);
                }
            }
        }

        public RadioStyle Style
        {
            get { return GetImpl().RadioStyle; }
            set { GetImpl().RadioStyle = value; }
        }

        public Panel SubPanel
        {
            get { return this.subPanel; }
            set {
                // Replacing the sub-panel disposes the previous one; the radio owns the panel it
                // holds and disposes it with itself.
                if (subPanel != null)
                {
                    subPanel.Dispose();
                    subPanel = null;
                }

                subPanel = value;

                if (subPanel != null)
                {
                    // The panel is parented to this radio and its native element and child count
                    // go to the impl; the count is taken at this moment, so children added later
                    // do not change SubCount.
                    subPanel.Parent = this;
                    GetImpl().SubPanel = subPanel.GetNativeImpl();
                    GetImpl().SubCount = subPanel.Count;
                }
                else
                {
                    GetImpl().SubPanel = null;
                    GetImpl().SubCount = 0;
                }
            }
        }

        public DataSource ItemsSource { get; set; }

        #endregion

        /// <summary>
        /// Commanding 이벤트 정의
        /// 클릭
        /// </summary>
        public event EventHandler Commanding
        {
            add { this.radio_Commanding += value; }
            remove { this.radio_Commanding -= value; }
        }

        public event EventHandler BindCommanding
        {
            add { this.radio_BindCommanding += value; }
            remove { this.radio_BindCommanding -= value; }
        }

		#region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
		public Radio(Engine engine) : base(engine) {
            // Assigned through the IsChecked property, which creates the impl and holds the event
            // lock for the assignment.
            this.IsChecked = false;
            this.VertAlign = AttrType.VertAlign.Middle;
		}
		#endregion

		#region Dispose

        /// <summary>
        /// 해제되지 않은 리소스 해제 작업 또는 다시 설정하는 작업과 연관된 애플리케이션 정의 작업을 수행합니다.
        /// </summary>
        /// <param name="disposing">
        /// true 이면 개체의 모든 리소스를 해제합니다.
        /// false 이면 해제되지 않은 해제 작업 및 다시 설정하는 작업과 관련된 애플리케이션 정의 작업만 수행합니다.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (this.disposed) {
                return;
            }

            if (disposing) {
                // Handlers are removed while impl is still referenced; impl is disposed and
                // cleared only afterwards.
                UnregisterEvent();
                if (subPanel != null)
                {
                    subPanel.Dispose();
                    subPanel = null;
                }
                // Disposing the impl also disposes its inner radio button.
                if (impl != null) {
                    impl.Dispose();
                    impl = null;
                }
                // Removes the registration. The list holds each radio at most once.
                if (RegisterGroupName.Contains(this))
                {
                    RegisterGroupName.Remove(this);
                }
                this.ItemsSource = null;
                ((ISelectEditable)this).BindTag = null;
                ((ICheckable)this).BindTag = null;
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

		/// <summary>
		/// 이벤트 핸들러 등록을 해제.
		/// </summary>
		private void UnregisterEvent() {
			if (this.impl != null) {
				// Removing with new delegates matches the ones added in GetImpl, because delegates
				// compare equal by target and method.
				impl.Checked -= new System.Windows.RoutedEventHandler(impl_Checked);
                impl.Unchecked -= new System.Windows.RoutedEventHandler(impl_Unchecked);
                impl.LostFocus -= new System.Windows.RoutedEventHandler(impl_LostFocus);
			}

			this.radio_Commanding.Dispose();
            this.radio_BindCommanding.Dispose();
        }
		#endregion

		#region Methods

        /// <summary>
        /// 라디오 버튼에 포커스를 이동시킨다.
        /// </summary>
        public override void Focus() {
            // Focus moves only once the impl's template has produced the inner button; before that
            // the call does nothing.
            if (this.GetImpl().InnerRadioButton != null) {
                this.GetImpl().InnerRadioButton.Focus();
            }
        }

        public override ITalretecView Find(String id, bool descendant) {
            // Only the sub-panel is searched: its own id first, then its descendants; without a
            // sub-panel the result is null, and the radio is never matched by its own id here.
            if (subPanel != null) {
                if (subPanel.Id == id) return subPanel;
                else return subPanel.Find(id, descendant);
            }

            return null;
        }

        public override void Update(int flag) {
            base.Update(flag);
            if (subPanel != null)
            {
                subPanel.Update(flag);
            }
        }

		/// <summary>
		/// Framework의 컴포넌트를 리턴한다.
		/// </summary>
		public override System.Windows.FrameworkElement GetNativeImpl() {
			return GetImpl();
		}

        public override IMnemonicContainer DoMnemonic() {
            // An unchecked or indeterminate radio is checked and Commanding is invoked directly
            // rather than through OnCommanding, so IsEventLock is not consulted for it; an already
            // checked radio skips this step.
            if (IsChecked == null || IsChecked == false) {
                IsChecked = true;

                if (radio_Commanding != null) {
                    this.radio_Commanding(this, new System.EventArgs());
                }
            }

            // Focus then moves into the sub-panel's first focusable widget, if any; the method
            // always returns null.
            if (SubPanel != null && SubPanel.Count > 0) {
                Widget firstWidget = GetFirstFocusableWidget(SubPanel);
                if (firstWidget != null) {
                    firstWidget.Focus();
                }
            }

            return null;
        }

        private Widget GetFirstFocusableWidget(Panel panel) { 
            // Searches depth-first: a nested panel is searched before its later siblings and its
            // hit is returned, labels and separators are skipped, and a plain widget ends the
            // search without any check of enabled or visible state; e.g. children [Label,
            // Panel[Separator, Button], TextBox] yield the Button.
            if (panel == null || panel.Children == null || panel.Children.Count == 0) {
                return null;
            }

            foreach (Widget widget in panel.Children) { 
                if(widget is Panel) { 
                    Widget childFoucsableWidget = GetFirstFocusableWidget(widget as Panel);
                    if(childFoucsableWidget != null) {
                        return childFoucsableWidget;
                    }
                }
                else if(widget is Label || widget is Separator) {
                    continue;
                }
                return widget;
            }
            return null;
        }

        public override int TabIndex
        {
            set
            {
                // Forwarded to the impl, which keeps the value until its inner button exists.
                GetImpl().TabIndex = value;
            }
        }

        /// <summary>
        /// 스크린에서 자신의 품으로 주어진 포인트가 들어 왔는지 확인한다.
        /// </summary>
        /// <param name="screen">스크린 좌표</param>
        public override ITalretecWidget HitTest(System.Windows.Point screen)
        {
            // A radio that is not shown hits nothing, and its sub-panel is not tested either.
            if (this.Visibility != AttrType.Visibility.Show)
            {
                return null;
            }

            if (this.SubPanel != null)
            {
                // The sub-panel is tested before the radio itself, so its widgets win where the
                // two overlap.
                ITalretecWidget hitWidget = this.SubPanel.HitTest(screen);
                if (hitWidget != null) return hitWidget;
            }

            return base.HitTest(screen);
        }
		#endregion

		#region ISelectEditable 멤버

        public int SelectedIndex {
            get {
                // Returns the position of the first checked radio in sibling order; a null
                // IsChecked counts as unchecked but still advances the position, and -1 means none
                // is checked or no sibling list exists. E.g. siblings [false, null, true] give 2.
                int selectedIndex = 0;
                IList<Radio> availableRadioList = this.GetSiblings();
                if (availableRadioList != null) {
                    foreach (Radio radio in availableRadioList) {
                        if (radio.IsChecked.HasValue) {
                            if (radio.IsChecked.HasValue && radio.IsChecked.Value)
                            {
                                return selectedIndex;
                            }
                        }

                        selectedIndex++;
                    }
                }

                return -1;
            }
            set {
                // Checks the sibling at position value and unchecks every other checked sibling,
                // each under its own lock; a value out of range, such as -1, unchecks them all,
                // and siblings that are null elsewhere stay null.
                IsEventLock = true;
                int siblingCount = 0;
                IList<Radio> availableRadioList = this.GetSiblings();
                if (availableRadioList != null) { 
                    foreach (Radio siblingRadio in availableRadioList) {                     

                        if (siblingCount == value)
                        {
                            if (!siblingRadio.IsChecked.HasValue || siblingRadio.IsChecked.Value == false)
                            {
                                siblingRadio.IsEventLock = true;
                                siblingRadio.IsChecked = true;
                                siblingRadio.IsEventLock = false;
                            }
                        }
                        else if (siblingCount != value)
                        {
                            if (siblingRadio.IsChecked.HasValue && siblingRadio.IsChecked.Value)
                            {
                                siblingRadio.IsEventLock = true;
                                siblingRadio.IsChecked = false;
                                siblingRadio.IsEventLock = false;
                            }
                        }
                        siblingCount++;
                    }
                }
                IsEventLock = false;

            }
        }

        /// <summary>
        /// Two bind tags exist: ISelectEditable keeps its own, while the ITalretecCommanding tag
        /// below is an alias for the ICheckable one.
        /// </summary>
        object ISelectEditable.BindTag { get; set; }

        /// <summary>
        /// Always returns null; the ITalretecSelectEditable version below delegates here.
        /// </summary>
        Data ISelectEditable.GetItemAt(int index) {
            return null;
        }

        object ICheckable.BindTag { get; set; }

        object ITalretecCommanding.BindTag {
            get { return ((ICheckable)this).BindTag; }
            set { ((ICheckable)this).BindTag = value; }
        }

        ITalretecData ITalretecSelectEditable.GetItemAt(int index) {
            return ((ISelectEditable)this).GetItemAt(index);
        }

        public ITalretecDataSource GetItemsSource() {
            return this.ItemsSource;
        }

        public void SetItemsSource(ITalretecDataSource dataSource) {
            // A source that is not a DataSource is stored as null because of the as-cast.
            this.ItemsSource = dataSource as DataSource;
        }

		#endregion

        private void impl_Checked(object sender, System.Windows.RoutedEventArgs e) {
            // Compatibility settings and the optional tooltip apply only to unlocked changes on
            // radios that have CompatItems; OnCommanding runs in every case and applies its own
            // lock checks.
            if (this.IsEventLock == false && this.CompatItems != null)
            {
                this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);
                if (this.VisibleCompatToolTip)
                {
                    this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
                }
            }
            this.OnCommanding(e);
        }

        private void impl_Unchecked(object sender, System.Windows.RoutedEventArgs e) {
            if (this.IsEventLock == false && this.CompatItems != null)
            {
                // Unlocked unchecks close the compatibility tooltip that checking may have opened.
                this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
            }
        }

        private void impl_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.IsEventLock == false && this.CompatItems != null)
            {
                // Losing focus also closes the compatibility tooltip, with a different first flag
                // from the uncheck path.
                this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, false, false);
            }
        }

		/// <summary>
		/// 형제 Radio 버튼에 click 이벤트가 일어난 경우 처리.
		/// </summary>
		/// <param name="sender">이벤트를 전파한 Radio 버튼</param>
		/// <param name="e">이벤트 내용</param>
		private void sibling_Commanding(object sender, System.EventArgs e) {
			// GetSiblings wires each later sibling's Commanding to the first radio of its group,
			// so that radio runs its own commanding flow whenever any of those siblings raises
			// Commanding.
			this.OnCommanding(e);
		}

		/// <summary>
		/// Commanding 이벤트 발생.
		/// </summary>
		/// <param name="e">이벤트 내용</param>
		private void OnCommanding(System.EventArgs e) {

            // Steps run in this order: the command actor, when unlocked and a CommandRef exists;
            // then BindCommanding, always; then Commanding, when unlocked.
            if (this.IsEventLock == false &&this.CommandRef != null)
            {
                this.Engine.ActorManager.Run(this, null);
            }

            if (this.radio_BindCommanding != null)
            {
                this.radio_BindCommanding(this, e);
            }

            if (this.IsEventLock == false && this.radio_Commanding != null) {
                this.radio_Commanding(this, e);
            }
        }

		/// <summary>
		/// 실제 Radio 버튼 component를 리턴
		/// </summary>
        private Native.RadioImpl GetImpl() {
            // The impl is created on first use, and its three handlers are attached only then,
            // which keeps them from being added twice and lets UnregisterEvent remove the same
            // ones.
            if (this.impl == null)
            {
                this.impl = new Native.RadioImpl(this);
                impl.Checked += new System.Windows.RoutedEventHandler(impl_Checked);
                impl.Unchecked += new System.Windows.RoutedEventHandler(impl_Unchecked);
                impl.LostFocus += new System.Windows.RoutedEventHandler(impl_LostFocus);
            }

            return this.impl;
        }

        public IList<Radio> GetSiblings()
        {
            List<Radio> siblingRadios = new List<Radio>();
            // An unregistered radio takes its siblings from the parent collection.
            if (RegisterGroupName.Contains(this) == false)
            {
                //Parent Panel 가져옴
                if ((this.Parent is IWidgetCollection) == false) {
                    // Null means no sibling list; SelectedIndex then reports -1, its setter and
                    // SetEnable do nothing.
                    return null;
                }

                IWidgetCollection parentCollection = this.Parent as IWidgetCollection;
                int m = 0;
                Radio firstRadio = null;

                foreach (Widget child in parentCollection.Children)
                {
                    if (child is Radio)
                    {
                        Radio childRadio = (child as Radio);
                        // Radio children are taken in collection order, which fixes the positions
                        // used by SelectedIndex and SetEnable, and the list includes this radio
                        // itself.
                        siblingRadios.Add(childRadio);

                        if (m == 0)
                        {
                            firstRadio = childRadio;
                        }
                        else if (0 < m)
                        {
                            // The first radio receives every later sibling's commands. The handler
                            // is removed before it is added, which keeps repeated calls from
                            // adding it again.
                            childRadio.Commanding -= new EventHandler(firstRadio.sibling_Commanding);
                            childRadio.Commanding += new EventHandler(firstRadio.sibling_Commanding);
                        }
                        m++;
                    }
                }
                return siblingRadios;
                
            }
            else
            {
                // A registered radio's siblings are all registered radios with the same GroupName,
                // under any parent, in registration order.
                int m = 0;
                Radio firstRadio = null;

                foreach (Radio child in RegisterGroupName)
                {
                    // The comparison also accepts a registered radio whose GroupName is null.
                    if (string.Equals(child.GroupName, this.GroupName))
                    {
                        siblingRadios.Add(child);

                        if (m == 0)
                        {
                            firstRadio = child;
                        }
                        else if (0 < m)
                        {
                            child.Commanding -= new EventHandler(firstRadio.sibling_Commanding);
                            child.Commanding += new EventHandler(firstRadio.sibling_Commanding);
                        }
                        m++;
                    }
                }

                return siblingRadios;
            }
        }

        public void SetEnable(int index, bool isEnabled)
        {
            IList<Radio> radios = GetSiblings();
            if (radios != null)
            {
                // An index outside the sibling list is ignored without error.
                if (index < 0 || radios.Count <= index)
                {
                    return;
                }

                radios[index].IsEnabled = isEnabled;
            }
        }
	}
}
