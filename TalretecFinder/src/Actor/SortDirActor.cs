/*
 * Distinct sort actor type; all behavior comes from BaseSortActor.
 */
namespace TalretecFinder.Actor
{
    class SortDirActor : BaseSortActor
    {
    }
}
