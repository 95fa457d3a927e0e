/*
 * Provides the WPF radio button used as the inner button of RadioImpl's template, holding owner,
 * caption, image and layout style as dependency properties for that template to bind. One
 * automation peer is created per instance on first request and then reused, and on mouse enter a
 * focus-changed automation event is raised, but only when some automation client listens. Applying
 * the template picks up the image part and, for the bottom-text style, derives a width from it.
 * Focus gained while an arrow key is held checks the button. Dispose clears the properties,
 * disposes the image part and the image, and does its work only once.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native {
    /// <summary>
    /// RadioButton의 새로운 구현.
    /// 
    /// Radio 버튼의 구현.
    /// </summary>
    public sealed class RadioButtonImpl : System.Windows.Controls.RadioButton, IDisposable, IEventLocker {
        #region Fields

        /// <summary>
        /// Holds the element that owns this button; RadioImpl sets itself here when it applies its
        /// template, and Dispose resets it to null.
        /// </summary>
        public static readonly DependencyProperty OwnerProperty = DependencyProperty.Register("Owner", typeof(FrameworkElement), typeof(RadioButtonImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(RadioButtonImpl),
            new PropertyMetadata(null));

        /// <summary>
        /// Typed with the library's Image class, not a WPF control; the CLR setter below also
        /// manages its reference count, so values set through SetValue or a binding skip that
        /// counting.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(Image), typeof(RadioButtonImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty IsGroupStyleProperty = DependencyProperty.Register("IsGroupStyle", typeof(bool), typeof(RadioButtonImpl),
            new PropertyMetadata(false));
        
        public static readonly DependencyProperty CaptionVisibilityProperty = DependencyProperty.Register("CaptionVisibility", typeof(Visibility), typeof(RadioButtonImpl),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Defaults to None; only BottomText changes behaviour here, by letting OnApplyTemplate
        /// derive a width.
        /// </summary>
        public static readonly DependencyProperty RadioStyleProperty = DependencyProperty.Register("RadioStyle", typeof(RadioStyle), typeof(RadioButtonImpl),
            new PropertyMetadata(RadioStyle.None));

        /// <summary>
        /// AutomationPeer.
        /// </summary>
        /// <remarks>
        /// Static 이벤트 핸들러를 제거하기 위해 AutomationPeer를 인스턴스로 가지도록 한다.
        /// </remarks>
        private AutomationPeer automationPeer;

        /// <summary>
        /// 이 개체의 관리되는 자원이 <see cref="RadioButtonImpl.Dispose()"/> 호출에 의해 폐기되었는지 확인하는 값을 가져옵니다.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Image part found as PART_Image in OnApplyTemplate; it stays null until a template is
        /// applied or when that part is not an ImageImpl, and Dispose disposes it.
        /// </summary>
        private ImageImpl partImage = null;
        #endregion

        #region Properties

        /// <summary>
        /// Owner.
        /// </summary>
        public FrameworkElement Owner
        {
            get { return (FrameworkElement)GetValue(OwnerProperty); }
            set { SetValue(OwnerProperty, value); }
        }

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
                // An equal value leaves everything untouched, so assigning the current image again
                // neither disposes it nor raises its count.
                if (Image != value)
                {
                    // Image still returns the old value here because SetValue has not run yet, so
                    // the previous image is disposed before the new one is stored.
                    if (Image != null) Image.Dispose();
                    SetValue(ImageProperty, value);
                    // The new image's RefCount goes up only after it is stored; assigning null
                    // just disposes the old image and stores null.
                    if (value != null) ++value.RefCount;
                }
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

        public RadioStyle RadioStyle
        {
            get { return (RadioStyle)GetValue(RadioStyleProperty); }
            set { SetValue(RadioStyleProperty, value); }
        }
        #endregion


        /// <summary>
        /// Static Constructor
        /// </summary>
        static RadioButtonImpl()
        {
            // Points the default style lookup at this type, so the theme style keyed by
            // RadioButtonImpl supplies the template instead of the base RadioButton style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioButtonImpl),
                    new FrameworkPropertyMetadata(typeof(RadioButtonImpl)));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RadioButtonImpl()
        {
        }

        #region overrides 

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // The peer is looked up only when a client listens for focus changes, so ordinary
            // mouse movement does no automation work; the cast yields the peer cached by
            // OnCreateAutomationPeer.
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                RadioButtonImplAutomationPeer ownerPeer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(this) as RadioButtonImplAutomationPeer;
                if (ownerPeer != null)
                {
                    ownerPeer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                }
            }

        }



        /// <summary>
        /// OnCreateAutomationPeer
        /// </summary>
        /// <returns>AutomationPeer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Built once and kept in the field, so repeated calls return the same peer until
            // Dispose clears it.
            if (automationPeer == null)
            {
                // Static 이벤트 핸들러를 제거하기 위해 AutomationPeer를 인스턴스로 가지도록 한다.
                automationPeer = new RadioButtonImplAutomationPeer(this);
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
        /// false : 해제되지 않은 해제 작업 및 다시 설정하는 작업과 관련된 애플리케이션 정의 작업만
        /// 수행됩니다.
        /// </param>
        private void Dispose(bool disposing) {
            // A repeated Dispose returns at once, so the image part and the image are not disposed
            // twice.
            if (this.disposed) {
                return;
            }
            if (disposing) {
                UnregisterEvent();
                this.Owner = null;
                this.Caption = null;
                if (partImage != null)
                {
                    partImage.Dispose();
                    partImage = null;
                }
                // Assigning null goes through the Image setter, which disposes the current image.
                this.Image = null;
                this.automationPeer = null;
            }
            this.disposed = true;
        }
        #endregion

        #region IDisposable 멤버

        private void UnregisterEvent() {

        }

        #endregion

        /// 이벤트 타일밍 문제(class 생성전 이벤트 발생)를 해결하기 위해 IEventLock 인터페이스 추가
        public bool IsEventLock { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(RadioButtonImpl_GotKeyboardFocus);
            partImage = this.GetTemplateChild("PART_Image") as ImageImpl;

            // A width is derived only for the bottom-text style, when no explicit Width is set
            // (NaN means Auto) and the caption takes space; it is twice the image's outer width,
            // e.g. an image 16 wide with margins 2 and 2 gives (16 + 2 + 2) * 2 = 40.
            if (RadioStyle == RadioStyle.BottomText && Double.IsNaN(this.Width) && this.CaptionVisibility != Visibility.Collapsed)
            {
                this.Width = (partImage.Width + partImage.Margin.Left + partImage.Margin.Right) * 2;
            }
        }

        void RadioButtonImpl_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Focus that arrives while any arrow key is down is treated as arrow navigation and
            // checks the button, so moving through a group with the arrows also selects; focus
            // from Tab or a click leaves IsChecked unchanged here.
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Up) ||
                System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Down) ||
                System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Left) ||
                System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Right))
            {
                this.IsChecked = true;
            }
        }

        public void SelectedItemFocus()
        {
        }
    }
}
