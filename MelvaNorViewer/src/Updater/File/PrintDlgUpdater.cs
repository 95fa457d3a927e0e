using HD = Hsl.Define.HslDef;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HslAppModule;

namespace Hsl.Updater.File
{
    /// <summary>
    /// 프린트 대화 상자 업데이트 클래스
    /// </summary>
    internal class PrintDlgUpdater : HslUpdater  
    {
    }
}
