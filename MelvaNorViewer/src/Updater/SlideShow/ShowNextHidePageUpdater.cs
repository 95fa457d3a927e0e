using HD = Hsl.Define.HslDef;

using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 다음장 숨기기 업데이트  클래스
    /// </summary>
    internal class ShowNextHidePageUpdater : HslUpdater
    {
    }
}
