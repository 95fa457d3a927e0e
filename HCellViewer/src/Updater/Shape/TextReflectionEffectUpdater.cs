/*
 * A reflection effect updater set to the text tab through isTextTab in its constructor.
 */
namespace Hcl.Updater.Shape
{
    internal class TextReflectionEffectUpdater : ReflectionEffectUpdater
    {
        public TextReflectionEffectUpdater()
        {
            isTextTab = true;
        }
    }
}
