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
	/// 채우기-타일식채우기-타일식채우기 확인박스 설정
	/// 텍스트와 도형이 정의가 다름!!!!
	/// </summary>
	class SetTextTileStyleActor : SetTileStyleActor
	{
		/// <summary>
		/// Only the action differs from the shape version; the parameter set is built the same way.
		/// </summary>
		public SetTextTileStyleActor()
		{
			actionID = (int)ActionID.TextSetTileStyle;
		}
	}
}
