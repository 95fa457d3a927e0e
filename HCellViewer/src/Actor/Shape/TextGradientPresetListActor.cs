using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트 그러데이션 채우기 색상표 프리셋 선택
	/// </summary>
	class TextGradientPresetListActor : GradientPresetListActor
	{
		/// <summary>
		/// Inherits the shared preset list behavior unchanged.
		/// </summary>
		public TextGradientPresetListActor()
		{
		}
	}
}
