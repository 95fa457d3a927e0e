using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 선 서식 설정 대화 상자 업데이터
	/// </summary>
	class OutlineOptionDlgUpdater : HclUpdater
	{
    }
}
