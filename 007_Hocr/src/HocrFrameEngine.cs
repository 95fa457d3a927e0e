/*
 * Frame engine that creates the app's control engine and then gives it a HocrRecentManager; the
 * control engine must exist before that assignment.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame;

namespace Hocr
{
    internal class HocrFrameEngine : FrameEngine
    {
        public HocrFrameEngine()
            : base(true)
        {
            ControlEngine = new HocrControlEngine();
            ControlEngine.RecentManager = new HocrRecentManager();
        }
    }
}
