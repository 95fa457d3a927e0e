/*
 * Supplies the Hocr control engine: the office control engine built with fixed base options, with
 * its Framework replaced by an OfficeFramework.
 */
using System.Windows;

using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hocr
{
    class HocrControlEngine : Talretec.Office.Controls.OfficeControlEngine
    {
        public HocrControlEngine()
            : base(true, true, true, true, false, false)
        {
            // override FrameWork for display msgbox correctly.
            this.Framework = new Talretec.Office.Dlg.OfficeFramework();
        }
    }
}
