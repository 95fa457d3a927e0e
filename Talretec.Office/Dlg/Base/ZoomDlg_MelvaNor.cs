using System.Collections.Generic;
using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Zoom dialog of the presentation viewer: the fixed choices, the user's value and fit to
    /// window (ZoomType.ZoomFitPage), whose percentage the view computes.
    /// </summary>
    public class ZoomDlg_MelvaNor : ZoomDlg
    {
        private static readonly ZoomType[] radioTypes =
        {
            ZoomType.Zoom200, ZoomType.Zoom150, ZoomType.Zoom100, ZoomType.Zoom75, ZoomType.Zoom50, ZoomType.ZoomUser,
            ZoomType.ZoomFitPage
        };

        public ZoomDlg_MelvaNor(Engine engine)
            : base(engine, "common_zoom_dlg_melvanor.xml")
        {
        }

        protected override IList<ZoomType> RadioTypes
        {
            get { return radioTypes; }
        }
    }
}
