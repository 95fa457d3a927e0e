/*
 * Wraps a CheckButtonImpl and a sub-panel presenter in a vertical stack, so a check widget can
 * carry child controls indented beneath it. The outer control takes no focus itself; the inner
 * check box does. The inner box's Checked and Unchecked events first refresh the sub-panel's
 * enabled state and are then raised again with this control as sender. Caption sets the
 * accessibility name on the inner box, and sets the visible text too when none is rendered yet.
 * Dispose detaches the inner handlers and drops the subscribers and the sub-panel content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Check 위젯의 구현: 확인란과, 확인란 아래에 딸린 하위 패널
    /// </summary>
    public class CheckImpl : ContentControl, IDisposable, ITalretecAAToggleButton
    {
        private readonly StackPanel partPanel = new StackPanel();
        private readonly CheckButtonImpl innerCheckButton = new CheckButtonImpl();
        private readonly ContentPresenter partSubPanel = new ContentPresenter();
        private string caption;
        private bool autoSubPanelEnabled = false;
        private bool disposed = false;

        public CheckImpl()
        {
            // Focus belongs to the inner check box; the wrapper is kept out of the tab order so
            // Tab stops once per check.
            this.Focusable = false;
            this.IsTabStop = false;
            // The 16-unit left margin indents the child controls under the check box.
            this.partSubPanel.Margin = new Thickness(16, 0, 0, 0);
            this.partPanel.Children.Add(this.innerCheckButton);
            this.partPanel.Children.Add(this.partSubPanel);
            this.Content = this.partPanel;
            // Subscribed once here; Dispose removes these same two handlers.
            this.innerCheckButton.Checked += innerCheckButton_Checked;
            this.innerCheckButton.Unchecked += innerCheckButton_Unchecked;
        }

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        public CheckButtonImpl InnerCheckButton
        {
            get { return this.innerCheckButton; }
        }

        /// <summary>
        /// 확인란 제목 (접근성 이름)
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                System.Windows.Automation.AutomationProperties.SetName(this.innerCheckButton, value);
                // RenderCaption reads back null for empty text, so an earlier explicit
                // RenderCaption (for example one carrying an access-key mark) is kept, and only a
                // blank one is filled from Caption.
                if (this.RenderCaption == null)
                    this.RenderCaption = value;
            }
        }

        /// <summary>
        /// 화면에 그려지는 제목 (단축키 표시가 붙을 수 있다)
        /// </summary>
        public string RenderCaption
        {
            // Empty text is reported as null, which is how the Caption setter tells that no
            // rendered caption has been set yet.
            get { return string.IsNullOrEmpty(((TextBlock)this.innerCheckButton.PartCaption).Text) ? null : ((TextBlock)this.innerCheckButton.PartCaption).Text; }
            set { ((TextBlock)this.innerCheckButton.PartCaption).Text = value; }
        }

        public ContainerType ContainerType { get; set; }

        public bool? IsChecked
        {
            get { return this.innerCheckButton.IsChecked; }
            set { this.innerCheckButton.IsChecked = value; }
        }

        /// <summary>
        /// 묶음 머리글로 쓰이는 확인란이면 제목을 굵게 그린다.
        /// </summary>
        public bool IsGroupStyle
        {
            // Group style is read from the font weight alone, so Bold set on the inner box by any
            // other means also reads as true.
            get { return this.innerCheckButton.FontWeight == FontWeights.Bold; }
            set { this.innerCheckButton.FontWeight = value ? FontWeights.Bold : FontWeights.Normal; }
        }

        /// <summary>
        /// 켜면 하위 패널은 확인란이 선택되었을 때만 쓸 수 있다.
        /// </summary>
        public bool AutoSubPanelEnabled
        {
            get { return this.autoSubPanelEnabled; }
            set
            {
                this.autoSubPanelEnabled = value;
                this.UpdateSubPanelEnabled();
            }
        }

        public FrameworkElement SubPanel
        {
            get { return this.partSubPanel.Content as FrameworkElement; }
            set
            {
                this.partSubPanel.Content = value;
                this.UpdateSubPanelEnabled();
            }
        }

        public int SubCount { get; set; }

        ToggleButton ITalretecAAToggleButton.ToggleButton
        {
            get { return this.innerCheckButton; }
        }

        private void UpdateSubPanelEnabled()
        {
            FrameworkElement subPanel = this.SubPanel;
            // Nothing happens unless the option is on and a sub-panel exists, so turning the
            // option off leaves the panel's last IsEnabled as it was. A null (indeterminate)
            // IsChecked counts as not checked and disables the panel.
            if (subPanel != null && this.autoSubPanelEnabled)
                subPanel.IsEnabled = this.innerCheckButton.IsChecked == true;
        }

        private void innerCheckButton_Checked(object sender, RoutedEventArgs e)
        {
            this.UpdateSubPanelEnabled();
            // The delegate is copied to a local before the null test so that a subscriber removed
            // in the meantime cannot cause a null call. The original event args are passed on,
            // with this control as sender.
            RoutedEventHandler handler = this.Checked;
            if (handler != null)
                handler(this, e);
        }

        private void innerCheckButton_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UpdateSubPanelEnabled();
            RoutedEventHandler handler = this.Unchecked;
            if (handler != null)
                handler(this, e);
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            // The flag is set first, so a repeated call returns at once.
            this.disposed = true;
            this.innerCheckButton.Checked -= innerCheckButton_Checked;
            this.innerCheckButton.Unchecked -= innerCheckButton_Unchecked;
            this.partSubPanel.Content = null;
            this.Checked = null;
            this.Unchecked = null;
        }
    }
}
