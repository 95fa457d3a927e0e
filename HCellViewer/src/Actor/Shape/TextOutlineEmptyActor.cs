using HclAppModule;
using Hcl;
using BriraTor;
using Hcl.Actor;
 
namespace Hcl.Actor.Shape
{
	/// <summary>
	///  표/차트 글자 윤곽선- 선없음
	/// </summary>
	class TextOutlineEmptyActor : OutlineEmptyActor
	{
		/// <summary>
		/// Runs the base empty outline, then clears the stored outline brush only when the base
		/// succeeded.
		/// </summary>
		protected override bool OnExecute(TalretecParameterSet set)
		{
			bool ret = base.OnExecute(set);

			// CR. 리본 색상 지우기...
			if( ret==true )
				HclApp.Instance.AppProperty.SetProperty(HclAppProperty.Key.PEN_COLOR_TEXT, null);

			return ret;
		}
	}
}
