/*
 * Creates actors by name through the base factory, and substitutes a plain HwpActor whenever the
 * base returns null.
 */
using Talretec.Controls;

namespace Hwp.Actor
{
	internal class HwpActorFactory : ActorFactory
	{
		public override IActor Create(string actorName)
		{
			IActor sActor = base.Create(actorName);

			if (null == sActor)
			{
				return new HwpActor();
			}

			return sActor;
		}
	}
}
