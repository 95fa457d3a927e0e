using HclAppModule;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hcl
{
    /// <summary>
    /// Parameter dialog of the spreadsheet app: a layout from the app's Dlg folder and the
    /// marker of the document it edits.
    /// </summary>
    public class HclParameterSetDlg : ParameterSetDlg
    {
        public HclParameterSetDlg(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        /// <summary>
        /// The document the dialog works on; the current one unless the dialog was built for
        /// another.
        /// </summary>
        public HclMarker Marker
        {
            get
            {
                if (marker == null)
                {
                    marker = HclDlgApp.CurrentMarker;
                }
                return marker;
            }
            set
            {
                marker = value;
            }
        }

        private HclMarker marker;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                marker = null;
            }
            base.Dispose(disposing);
        }
    }
}
