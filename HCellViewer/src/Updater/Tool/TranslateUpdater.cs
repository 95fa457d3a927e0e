/*
 * Enables selection translation only when something is selected. The sheet and language updaters
 * inherit HclUpdater unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Collections.Generic;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    internal class TranslateSelectionUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclDocProxy docProxy = HclDlgApp.CurrentMarker.GetDocProxy();

            // In editing mode, equal first and second text positions mean an empty selection,
            // which disables the command. Fewer than two positions leave it enabled.
            if (docProxy.IsEditingMode())
            {
                List<int> _pos = new List<int>();
                docProxy.GetSelectionTextPos(_pos);

                if (_pos.Count >= 2 && _pos[0] == _pos[1])
                {
                    return false;
                }
            }
            else
            {
                // Outside editing mode, a selected range is required.
                if (false == docProxy.IsRangeSelected())
                {
                    return false;
                }
            }

            return true;
        }
    }

    internal class TranslateSheetUpdater : HclUpdater
    {
    }

    internal class SelectTranslationLanguageUpdater : HclUpdater
    {

    }
}
