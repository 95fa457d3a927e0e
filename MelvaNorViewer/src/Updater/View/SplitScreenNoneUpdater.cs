/*
 * Declares an empty class with no base type and no members.
 */
namespace Hsl.Updater.View
{
    internal class SplitScreenNoneUpdater
    {
    }
}
