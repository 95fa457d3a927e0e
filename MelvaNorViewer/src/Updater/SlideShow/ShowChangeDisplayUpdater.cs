using HslAppModule;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 슬라이드 쇼 실행화면 변경 업데이트
    /// </summary>
    internal class ShowChangeDisplayUpdater : HslUpdater
    {
    }
}
