/*
 * A glow effect updater switched to the text tab by setting isTextTab in its constructor.
 */
namespace Hcl.Updater.Shape
{
    internal class TextGlowEffectUpdater : GlowEffectUpdater
    {
        public TextGlowEffectUpdater()
        {
            isTextTab = true;
        }
    }
}
