/*
 * A shadow effect updater set to the text tab through isTextTab in its constructor.
 */
namespace Hcl.Updater.Shape
{
    internal class TextShadowEffectUpdater : ShadowEffectUpdater
    {
        public TextShadowEffectUpdater()
        {
            isTextTab = true;
        }
    }
}
