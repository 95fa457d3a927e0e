using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 글자 입력 칸 구현들의 기반
    /// </summary>
    public class EditImplBase : TextBox, IAutomationPeerImpl
    {
        /// <summary>
        /// 접근성에 읽힐 제목
        /// </summary>
        public string Caption { get; set; }

        public string Mnemonic { get; set; }
    }
}
