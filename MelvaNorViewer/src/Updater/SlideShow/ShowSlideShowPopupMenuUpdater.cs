using HslAppModule;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 오른쪽 마우스 버튼 팝업 메뉴 보기/숨기기 업데이트
    /// </summary>
    internal class ShowSlideShowPopupMenuUpdater : HslUpdater
    {
    }
}
