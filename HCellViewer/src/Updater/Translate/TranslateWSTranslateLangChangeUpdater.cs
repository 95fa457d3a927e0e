/*
 * Disables the target-language combo when it has no entries, and otherwise keeps the inherited
 * network-based enable check.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class TranslateWSTranslateLangChangeUpdater : HclTranslateUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
            {
                return;
            }
            // Nothing here sets IsEnabled back to true, so a filled combo relies on the base
            // updater.
            if (combo.Count == 0)
            {
                combo.IsEnabled = false;
            }
        }
    }
}
