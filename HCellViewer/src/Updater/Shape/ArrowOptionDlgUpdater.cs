using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
    /// <summary>
    /// 화살표 스타일 업데이터
    /// </summary>
    class ArrowOptionDlgUpdater : HclUpdater
    {
    }
}
