using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Button 위젯의 구현. 메뉴 항목으로 만들어 하위 메뉴를 가질 수 있다.
    /// </summary>
    public class ButtonImpl : MenuItemBaseImpl
    {
        /// <summary>
        /// 단추가 놓인 컨테이너 (하위 메뉴 안의 단추는 대화상자 키 처리를 받지 않는다)
        /// </summary>
        public ContainerType ContainerType { get; set; }
    }
}
