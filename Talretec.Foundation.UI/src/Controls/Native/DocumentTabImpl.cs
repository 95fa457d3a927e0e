using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 문서 탭의 native 구현. 어느 프레임에 속하는지 기억한다.
    /// </summary>
    public class DocumentTabImpl : TabControl
    {
        /// <summary>
        /// 이 탭을 가진 프레임의 ID
        /// </summary>
        public string OwnerFrameId { get; set; }
    }
}
