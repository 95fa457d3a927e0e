/*
 * A shadow list updater switched to the text tab by setting isTextTab in its constructor.
 */
namespace Hcl.Updater.Shape
{
    internal class TextShadowListUpdater : ShapeShadowListUpdater
    {
        public TextShadowListUpdater()
        {
            isTextTab = true;
        }
    }
}
