/*
 * Adds a checked state to a list item and raises a property-change notification named IsChecked
 * each time the state is set.
 */
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// A list item with a check box.
    /// </summary>
    public class CheckableData : Data, ITalretecCheckableData
    {
        private bool isChecked;

        /// <summary>
        /// An image that is not an Image reaches the base as null.
        /// </summary>
        public CheckableData(string caption = null, ITalretecImage image = null, object tag = null)
            : base(caption, image as Image, tag)
        {
        }

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                this.OnNotifyPropertyChanged("IsChecked");
            }
        }
    }
}
