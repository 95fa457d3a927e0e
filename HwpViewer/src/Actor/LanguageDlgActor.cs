/*
 * Implements IActor directly. Run shows the language settings dialog modally and returns true, and
 * Dispose has nothing to release.
 */
using Talretec.Controls;

namespace Hwp.Actor
{
    class LanguageDlgActor : IActor
    {
        public bool Run(RunEventArgs args)
        {
            var dlg = new Talretec.Office.Dlg.Other_Dlg.LanguageSettingsDlg(args.Engine);
            if (dlg == null)
            {
                return false;
            }
            dlg.ShowDialog();
            return true;
        }

        public void Dispose()
        {

        }
    }
}
