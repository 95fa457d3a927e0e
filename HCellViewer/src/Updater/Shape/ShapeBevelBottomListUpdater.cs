using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 아래쪽 인셋 리스트 업데이터
	/// </summary>
	class ShapeBevelBottomListUpdater : ShapeReflectionListUpdater
    {
    }
}
