/*
 * Wraps the inner RadioButtonImpl in a ContentControl that a Radio widget owns, exposing caption,
 * image, style, checked state and an optional sub-panel as dependency properties for its template.
 * OnApplyTemplate finds the inner button and the panel part, relays the inner button's Checked and
 * Unchecked through this control's own events, which Radio subscribes to, and pushes the group
 * name and tab index down. A tab index set before the template exists is kept in a field and
 * applied then. Automation requests are answered by the inner button's peer once it exists.
 * Dispose detaches the handlers, clears the events and properties and disposes the inner button.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Controls.Native {
    /// <summary>
    /// 라이온의 RadioButton 구현
    /// </summary>
    [TemplatePart(Name = "PART_Panel", Type = typeof(FrameworkElement))]
    public sealed class RadioImpl : ContentControl, IDisposable, IEventLocker, ITalretecAAToggleButton {
        #region Fields

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(RadioImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Image), typeof(RadioImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty IsGroupStyleProperty = DependencyProperty.Register("IsGroupStyle", typeof(bool), typeof(RadioImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty CaptionVisibilityProperty = DependencyProperty.Register("CaptionVisibility", typeof(Visibility), typeof(RadioImpl),
            new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty AutoSubPanelEnabledProperty = DependencyProperty.Register("AutoSubPanelEnabled", typeof(bool), typeof(RadioImpl),
            new PropertyMetadata(false));

        /// <summary>
        /// Nullable so that a toggle button's three states fit; it defaults to false, and Dispose
        /// sets it to null.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(RadioImpl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty RadioStyleProperty = DependencyProperty.Register("RadioStyle", typeof(RadioStyle), typeof(RadioImpl),
            new PropertyMetadata(RadioStyle.None));

        /// <summary>
        /// Registered without metadata, so its default is null.
        /// </summary>
        public static readonly DependencyProperty SubPanelProperty = DependencyProperty.Register("SubPanel", typeof(FrameworkElement), typeof(RadioImpl),
            null);
        /// <summary>
        /// Number of children of the attached sub-panel, copied in by Radio when its SubPanel is
        /// set; a value above zero lets OnCreateAutomationPeer build a RadioImplAutomationPeer.
        /// </summary>
        public static readonly DependencyProperty SubCountProperty = DependencyProperty.Register("SubCount", typeof(int), typeof(RadioImpl),
            new PropertyMetadata(0));

        /// <summary>
        /// PART_Panel from the template, cast to Grid; its mouse-down handler marks presses
        /// handled, and UnregisterEvent detaches it through this field.
        /// </summary>
        private System.Windows.Controls.Grid partPanel;

        /// <summary>
        /// AutomationPeer.
        /// </summary>
        /// <remarks>
        /// Static 이벤트 핸들러를 제거하기 위해 AutomationPeer를 인스턴스로 가지도록 한다.
        /// </remarks>
        private AutomationPeer automationPeer = null;

        /// <summary>
        /// 이 개체의 관리되는 자원이 <see cref="RadioImpl.Dispose()"/> 호출에 의해 폐기되었는지
        /// 확인하는 값을 가져옵니다.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Caption.
        /// </summary>
        /// <value>string</value>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public Image Image
        {
            get { return (Image)GetValue(ImageProperty); }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        public bool IsGroupStyle
        {
            get { return (bool)GetValue(IsGroupStyleProperty); }
            set { SetValue(IsGroupStyleProperty, value); }
        }

        public Visibility CaptionVisibility
        {
            get { return (Visibility)GetValue(CaptionVisibilityProperty); }
            set { SetValue(CaptionVisibilityProperty, value); }
        }

        public bool AutoSubPanelEnabled
        {
            get { return (bool)GetValue(AutoSubPanelEnabledProperty); }
            set { SetValue(AutoSubPanelEnabledProperty, value); }
        }

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set 
            { 
                SetValue(IsCheckedProperty, value);
            }
        }

        public RadioStyle RadioStyle
        {
            get { return (RadioStyle)GetValue(RadioStyleProperty); }
            set { SetValue(RadioStyleProperty, value); }
        }

        /// <summary>
        /// Raised with the inner button as sender whenever that button is checked or unchecked;
        /// UnregisterEvent clears every subscriber at once.
        /// </summary>
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;
        #endregion
        /// <summary>
        /// Owner.
        /// </summary>
        /// <value>Radio</value>
        public Radio Owner
        {
            get;
            set;
        }

        public FrameworkElement SubPanel
        {
            get { return (FrameworkElement)GetValue(SubPanelProperty); }
            set { SetValue(SubPanelProperty, value); }
        }
        public int SubCount
        {
           get { return (int)GetValue(SubCountProperty); }
           set { SetValue(SubCountProperty, value); }
        }

        /// <summary>
        /// Null until OnApplyTemplate finds the RadioButtonImpl part; TabIndex, Focus on the owning
        /// Radio and the automation peer all check for that.
        /// </summary>
        public RadioButtonImpl InnerRadioButton
        {
            get;
            set;
        }

        /// <summary>
        /// A plain property that is copied to the inner button only in OnApplyTemplate; a change
        /// made after the template is applied is not forwarded.
        /// </summary>
        public string GroupName
        {
            get;
            set;
        }

        /// <summary>
        /// Static Constructor
        /// </summary>
        static RadioImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioImpl),
                    new FrameworkPropertyMetadata(typeof(RadioImpl)));
        }

        /// <summary>
        /// -1 means no tab index has been set; OnApplyTemplate copies any other value to the inner
        /// button.
        /// </summary>
        private int tabIndex = -1;
        /// <summary>
        /// Write-only: the value is stored and, once the template has produced the inner button,
        /// also forwarded to it at once.
        /// </summary>
        public int TabIndex
        {
            set
            {
                tabIndex = value;
                if (InnerRadioButton != null)
                {
                    InnerRadioButton.TabIndex = tabIndex;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">소유객체</param>
        public RadioImpl(Radio owner)
		{
            // Radio passes itself here when GetImpl first creates this control.
            this.Owner = owner;
		}

        #region overrides

        /// <summary>
        /// OnCreateAutomationPeer
        /// </summary>
        /// <returns>AutomationPeer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // A RadioImplAutomationPeer is built when the sub-panel has children, but an existing
            // inner button takes precedence and its peer replaces that one; with neither, the
            // field's current value is returned, which starts as null.
            if (0 < SubCount)
            {
                automationPeer = new RadioImplAutomationPeer(this);
            }
            if (InnerRadioButton != null)
            {
                // CreatePeerForElement asks the inner button for its own peer, which that button
                // caches, so both elements expose the same RadioButtonImplAutomationPeer.
                automationPeer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(InnerRadioButton);
            }

            return automationPeer;
        }
        #endregion

        #region for Disposing

        /// <summary>
        /// 관리되는 자원 및 관리되지 않는 자원을 해제합니다.
        /// </summary>
        public void Dispose() {
            Dispose(true);
        }
        
        /// <summary>
        /// 해제되지 않은 리소스 해제 작업 또는 다시 설정하는 작업과 연관된 애플리케이션 정의 작업을
        /// 수행합니다.
        /// </summary>
        /// <param name="disposing">
        /// true : 개체의 모든 리소스가 해제됩니다.
        /// false : 해제되지 않은 해제 작업 및 다시 설정하는 작업과 관련된 애플리케이션 정의 작업만 수행됩니다.
        /// </param>
        private void Dispose(bool disposing) {
            // A repeated Dispose returns at once, so the inner button is not disposed twice.
            if (this.disposed) {
                return;
            }

            if (disposing) {
                // Handlers are detached first, while partPanel and InnerRadioButton still point at
                // the objects they were attached to; clearing those fields earlier would leave the
                // subscriptions in place.
                UnregisterEvent();
                this.Owner = null;
                this.partPanel = null;

                if (InnerRadioButton != null)
                {
                    // Disposing the inner button clears its own owner, caption, image and peer.
                    InnerRadioButton.Dispose();
                    InnerRadioButton = null;
                }
                this.Image = null;
                this.Caption = null;
                this.IsChecked = null;
                this.SubPanel = null;
                this.GroupName = null;
                this.automationPeer = null;
            }
            this.disposed = true;
        }
        #endregion

        #region IDisposable 멤버

        private void UnregisterEvent() {
            if (partPanel != null)
            {
                // Removing with a newly created delegate works because delegates compare equal by
                // target and method, so it matches the one added in OnApplyTemplate.
                partPanel.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(partPanel_MouseDown);
            }

            if (InnerRadioButton != null)
            {
                InnerRadioButton.Checked -= new RoutedEventHandler(RadioImpl_Checked);
                InnerRadioButton.Unchecked -= new RoutedEventHandler(radio_Unchecked);
            }

            KeyDown -= new System.Windows.Input.KeyEventHandler(RadioImpl_KeyDown);

            // Clearing the backing delegates drops every outside subscriber, Radio included, in
            // one step.
            this.Checked = null;
            this.Unchecked = null;
        }

        #endregion

        /// 이벤트 타일밍 문제(class 생성전 이벤트 발생)를 해결하기 위해 IEventLock 인터페이스 추가
        public bool IsEventLock { get; set; }

        /// <summary>
        /// Lets ITalretecAAToggleButton consumers reach the inner button; it is null before the
        /// template is applied.
        /// </summary>
        System.Windows.Controls.Primitives.ToggleButton ITalretecAAToggleButton.ToggleButton
        {
            get { return InnerRadioButton; }
        }

        System.Windows.FrameworkElement ITalretecAAToggleButton.SubPanel
        {
            get { return SubPanel; }
        }

        int ITalretecAAToggleButton.SubCount
        {
            get { return SubCount; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must provide a RadioButtonImpl part with this name and a Grid named
            // PART_Panel, because the following lines use both without null checks.
            this.InnerRadioButton = this.GetTemplateChild("RadioButtonImpl") as RadioButtonImpl;
            this.partPanel = GetTemplateChild("PART_Panel") as System.Windows.Controls.Grid;
            partPanel.MouseDown += new System.Windows.Input.MouseButtonEventHandler(partPanel_MouseDown);

            InnerRadioButton.Checked += new RoutedEventHandler(RadioImpl_Checked);
            InnerRadioButton.Unchecked += new RoutedEventHandler(radio_Unchecked);
            // Points the inner button's Owner back at this wrapper.
            InnerRadioButton.Owner = this;
            InnerRadioButton.GroupName = this.GroupName;
            // Applies a tab index that arrived before the inner button existed.
            if (tabIndex != -1)
            {
                InnerRadioButton.TabIndex = tabIndex;
            }
            // Without an explicit group name, the inner button is grouped by the parent's hash
            // code written as text, so wrappers under the same parent share a group; with no
            // parent the name stays null.
            if (InnerRadioButton.GroupName == null && this.Parent != null)
            {
                InnerRadioButton.GroupName = this.Parent.GetHashCode().ToString();
            }

            // Attached on every template application; UnregisterEvent removes it with an equal
            // delegate.
            KeyDown += new System.Windows.Input.KeyEventHandler(RadioImpl_KeyDown);
        }

        private void radio_Unchecked(object sender, RoutedEventArgs e)
        {
            if (Unchecked != null) {
                Unchecked(sender, e);
            }
        }

        private void RadioImpl_Checked(object sender, RoutedEventArgs e)
        {
            if (Checked != null) Checked(sender, e);
        }

        private void partPanel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marks mouse presses on the panel handled, so they stop bubbling past this control.
            e.Handled = true;
        }

        private void RadioImpl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // KeyUtil predicts which element this key would move focus to; when that target is
            // neither a CheckImpl nor a RadioButtonImpl the key is marked handled, which keeps
            // later handlers from acting on it, and a key with no predicted target passes through.
            DependencyObject findObject = KeyUtil.PredictFocus(e.Key);

            if (findObject != null)
            {
                if (!(findObject is CheckImpl) &&
                    !(findObject is RadioButtonImpl))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
