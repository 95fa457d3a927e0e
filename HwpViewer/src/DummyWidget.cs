/*
 * Supplies a do-nothing AI widget for a frame. It keeps the frame it was given, ignores messages,
 * browser reloads, status text and URLs, and reports its type as AIWidgetType.Undefined.
 */
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using HwpEngineWrapper;

namespace Hwp
{
    public class DummyWidget : IOfficeAIWidget
    {
        public HwpFrame frame;
        public DummyWidget(HwpFrame frame)
        {
            this.frame = frame;
        }        

        public void SendMessage(string title, string msg, string url = null)
        {
        }

        public void ReloadBrowser()
        {
        }

        public AIWidgetType GetWidgetType()
        {
            return AIWidgetType.Undefined;
        }

        public void SetStatus(string status)
        {
        }

        public void OpenURL(string url)
        {            
        }
    }
}
