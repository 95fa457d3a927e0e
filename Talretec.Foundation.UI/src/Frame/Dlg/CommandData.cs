namespace Talretec.Frame.Dlg
{
    using Talretec.Controls;

    /// <summary>
    /// Row of the command lists of the user configuration dialog: the command caption and image,
    /// plus the image of the kind of widget the command makes.
    /// </summary>
    public class CommandData : Data
    {
        public CommandData(string caption, Image image, Image styleImage)
            : base(caption, image, null)
        {
            this.StyleImage = styleImage;
        }

        /// <summary>
        /// Image of the widget kind (button, combo, ...).
        /// </summary>
        public Image StyleImage { get; private set; }
    }
}
