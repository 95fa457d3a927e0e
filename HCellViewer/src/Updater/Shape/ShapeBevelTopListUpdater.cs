using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 위쪽 인셋 리스트 업데이터
	/// </summary>
	class ShapeBevelTopListUpdater : ShapeReflectionListUpdater
    {
    }
}
