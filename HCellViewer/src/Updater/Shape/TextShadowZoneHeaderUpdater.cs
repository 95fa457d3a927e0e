/*
 * A shadow zone header switched to the text tab by setting isTextTab in its constructor.
 */
namespace Hcl.Updater.Shape
{
    internal class TextShadowZoneHeaderUpdater : ShapeShadowZoneHeaderUpdater
    {
        public TextShadowZoneHeaderUpdater()
        {
            isTextTab = true;
        }
    }
}
