/*
 * A reflection zone header that reads the text effect index, because its constructor sets
 * isTextTab.
 */
namespace Hcl.Updater.Shape
{
    internal class TextReflectionZoneHeaderUpdater : ShapeReflectionZoneHeaderUpdater
    {
        public TextReflectionZoneHeaderUpdater()
        {
            isTextTab = true;
        }
    }
}
