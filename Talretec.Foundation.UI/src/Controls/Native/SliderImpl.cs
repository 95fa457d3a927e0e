using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Slider 위젯의 구현
    /// </summary>
    public class SliderImpl : Slider, IAutomationPeerImpl
    {
        /// <summary>
        /// 접근성에 읽힐 제목
        /// </summary>
        public string Caption { get; set; }

        public string Mnemonic { get; set; }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new SliderImplAutomationPeer(this);
        }
    }
}
