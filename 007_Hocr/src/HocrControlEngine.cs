/*
 * Control engine for the app: it passes fixed flags to the Office control engine base and installs
 * an Office framework as its Framework.
 */
using Talretec.Controls;
using Hocr.Actor;
using Talretec.Controls.Manager;
using Talretec.Office.Controls;

namespace Hocr
{
    /// <summary>
    /// Office컨트롤 엔진을 사용
    /// </summary>
    internal class HocrControlEngine : OfficeControlEngine
    {
        public HocrControlEngine()
            : base(true, true, true, true, false, false)
        {
            Framework = new Talretec.Office.Dlg.OfficeFramework();
        }
    }
}
