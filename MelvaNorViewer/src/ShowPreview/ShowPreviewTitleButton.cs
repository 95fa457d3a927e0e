using System;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hsl.ShowPreview
{
    /// <summary>
    /// Title button of the show preview window (pin, close): shows a skin image and tells its
    /// window when pressed.
    /// </summary>
    public class ShowPreviewTitleButton : TitleButtonImpl
    {
        private Image image;

        public event EventHandler Commanding;

        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.Content = (value != null) ? new System.Windows.Controls.Image { Source = value.Source } : null;
            }
        }

        protected override void OnClick()
        {
            base.OnClick();
            Commanding?.Invoke(this, EventArgs.Empty);
        }
    }
}
