namespace Talretec.Controls
{
    /// <summary>
    /// A list item that shows a tooltip text of its own.
    /// </summary>
    public class ToolTipData : Data
    {
        private string toolTip;

        public ToolTipData()
        {
        }

        /// <summary>
        /// Caption, image and tag keep Data's defaults here.
        /// </summary>
        public ToolTipData(string toolTip)
        {
            this.ToolTip = toolTip;
        }

        public ToolTipData(string toolTip, string caption, Image image, object tag)
            : base(caption, image, tag)
        {
            this.ToolTip = toolTip;
        }

        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }
            set
            {
                // Change notification is raised even when the value is unchanged.
                this.toolTip = value;
                this.OnNotifyPropertyChanged("ToolTip");
            }
        }
    }
}
