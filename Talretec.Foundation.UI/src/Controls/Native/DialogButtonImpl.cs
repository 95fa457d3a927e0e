/*
 * Builds a dialog-footer button whose content is a horizontal stack of an image, collapsed at
 * first, and a caption text block. Caption sets only the accessibility name, while RenderCaption
 * sets the drawn text, so the two can differ. Commanding is raised after the base click handling
 * runs. Dispose clears its subscribers and disposes the image.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 대화상자 아래쪽 단추(확인/취소 등). 눌리면 Commanding을 알린다.
    /// </summary>
    public class DialogButtonImpl : Button, IDisposable
    {
        private readonly ImageImpl partImage = new ImageImpl();
        private readonly TextBlock partCaption = new TextBlock();
        private string caption;
        private bool disposed = false;

        public DialogButtonImpl()
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            this.partImage.Visibility = Visibility.Collapsed;
            this.partCaption.VerticalAlignment = VerticalAlignment.Center;
            panel.Children.Add(this.partImage);
            panel.Children.Add(this.partCaption);
            this.Content = panel;
        }

        /// <summary>
        /// 단추가 눌려 명령을 실행할 때
        /// </summary>
        public event EventHandler Commanding;

        public ContainerType ContainerType { get; set; }

        /// <summary>
        /// 단추 제목 (접근성 이름)
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                System.Windows.Automation.AutomationProperties.SetName(this, value);
            }
        }

        /// <summary>
        /// 화면에 그려지는 제목 (단축키 표시가 붙을 수 있다)
        /// </summary>
        public string RenderCaption
        {
            get { return this.partCaption.Text; }
            set { this.partCaption.Text = value; }
        }

        public Visibility ImageVisibility
        {
            get { return this.partImage.Visibility; }
            set { this.partImage.Visibility = value; }
        }

        public Visibility CaptionVisibility
        {
            get { return this.partCaption.Visibility; }
            set { this.partCaption.Visibility = value; }
        }

        public bool BorderVisibility
        {
            // Only the left edge is read, so any positive left thickness counts as visible.
            // Setting writes 1 or 0 to all four sides.
            get { return this.BorderThickness.Left > 0; }
            set { this.BorderThickness = new Thickness(value ? 1 : 0); }
        }

        protected override void OnClick()
        {
            // The base handling runs first, so Click subscribers and any bound command act before
            // Commanding fires.
            base.OnClick();
            EventHandler handler = this.Commanding;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            // Marking the button disposed first makes a second call a no-op.
            this.disposed = true;
            this.Commanding = null;
            this.partImage.Dispose();
        }
    }
}
