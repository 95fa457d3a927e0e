using HD = Hsl.Define.HslDef;

using HslAppModule;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 트레이 창 업데이트
    /// </summary>
    internal class ShowTrayWindowUpdater : HslUpdater
    {
    }
}
