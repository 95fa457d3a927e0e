/*
 * Disables the document-language combo when it has no entries; otherwise leaves its enabled state
 * to the inherited network check.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class TranslateWSDocumentLangChangeUpdater : HclTranslateUpdater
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
