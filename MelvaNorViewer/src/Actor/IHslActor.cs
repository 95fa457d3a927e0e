using BriraTor;

namespace Hsl.Actor
{
	/// <summary>
	/// The engine-action side of an actor, used where the framework or the drop handler drives an
	/// action step by step instead of through Run.
	/// </summary>
	internal interface IHslActor
	{
		bool Init(HslCommand command);

		bool GetDefault(ref TalretecParameterSet set);

		int Modify(ref TalretecParameterSet set);

		bool Execute(TalretecParameterSet set);

		void ReleaseAction();
	}
}
