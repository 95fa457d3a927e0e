using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 실선 종류 대화 상자 업데이터
	/// </summary>
	class DashStyleOptionDlgUpdater : HclUpdater
	{
    }
}
