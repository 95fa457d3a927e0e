using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
	/// <summary>
	/// Base for the slide-show pointer and ink actors: the action gets the cursor type the
	/// subclass names.
	/// </summary>
	abstract class CursorBaseActor : HslActor
	{
		protected abstract int GetCursorType();

		protected override bool OnExecute(BriraTor.TalretecParameterSet set)
		{
			set.SetInt((int)TalretecDef.ASParameterID.ASP_CursorType, 4 /*OFD_SIGNED*/, GetCursorType());
			return base.OnExecute(set);
		}
	}
}
