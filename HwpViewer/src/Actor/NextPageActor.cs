/*
 * Adds no members; all of its behaviour comes from the HwpActor base.
 */
namespace Hwp.Actor
{
    class NextPageActor : HwpActor
    {
	}
}
