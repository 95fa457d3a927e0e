using Talretec.Controls.Widgets;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 네온 리스트 업데이터
	/// </summary>
	class ShapeSoftEdgeListUpdater : ShapeReflectionListUpdater
    {
    }
}
