using Talretec.Controls;

using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// A dialog whose page is a property sheet: the pages added to Sheet are the tabs of the
    /// layout's tab control.
    /// </summary>
    public abstract class PropertySheetDialog : Dialog
    {
        protected PropertySheetDialog(Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath, new TabSheet())
        {
        }

        /// <summary>
        /// The sheet that holds the pages.
        /// </summary>
        public PropertySheet Sheet
        {
            get { return (PropertySheet)Page; }
        }

        private sealed class TabSheet : PropertySheet
        {
        }
    }
}
