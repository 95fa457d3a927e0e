using HclAppModule;
using Hcl;
using BriraTor;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 표/차트 글자채우기- 채우기 없음
	/// </summary>
	class TextFillEmptyActor: FillEmptyActor
	{
		/// <summary>
		/// Runs the base empty fill, then clears the stored text fill brush only when the base
		/// succeeded.
		/// </summary>
		protected override bool OnExecute(TalretecParameterSet set)
		{
			bool ret = base.OnExecute(set);

			// CR. 리본 색상 지우기...
			if( ret==true )
				HclApp.Instance.AppProperty.SetProperty(HclAppProperty.Key.BRUSH_COLOR_TEXT, null);

			return ret;
		}
	}
}
