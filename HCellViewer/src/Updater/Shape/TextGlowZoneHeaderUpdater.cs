/*
 * A glow zone header that reads the text effect index, because its constructor sets isTextTab
 * before any update.
 */
namespace Hcl.Updater.Shape
{
    internal class TextGlowZoneHeaderUpdater : ShapeGlowZoneHeaderUpdater
    {
        public TextGlowZoneHeaderUpdater()
        {
            isTextTab = true;
        }
    }
}
