/*
 * Adds nothing to HclTranslateUpdater, so it uses that enable check unchanged.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class ExchangeLanguageUpdater : HclTranslateUpdater
    {
    }
}
