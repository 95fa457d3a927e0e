using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A status bar button that shows, besides its caption, a second text on its right (the
    /// page or character information an updater keeps current).
    /// </summary>
    public class RightCaptionButton : Button
    {
        private string rightCaption;

        public RightCaptionButton(Engine engine)
            : base(engine)
        {
        }

        public string RightCaption
        {
            get { return this.rightCaption; }
            set
            {
                this.rightCaption = value;
                GetImpl().InputGestureText = value ?? string.Empty;
            }
        }
    }
}
