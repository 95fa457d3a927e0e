/*
 * Fills a warning dialog's style, help, title and bell entries for read-password confirmation, and
 * maps a single dialog value onto the engine's open-request-password parameter.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;

using Hsl.Resource;

namespace Hsl.Actor.File
{
    class ConfirmReadPasswordDlgActor : HslDlgActor
    {
        #region override

        /// <summary>
        /// Style and help are set to 0, the bell to 1, and the title is read from the string table.
        /// </summary>
        protected override void OnUpdateDlgSet(BriraTor.TalretecParameterSet dlgSet)
        {
            dlgSet.SetUInt(WarningDlg.PARA_STYLE_ID, 9, 0);
            dlgSet.SetUInt(WarningDlg.PARA_SHOW_HELP_ID, 9, 0);
            dlgSet.SetString(WarningDlg.PARA_DIALOG_TITLE_ID, HslApp.StringManager.GetString(StringId.IDS_MelvaNor));
            dlgSet.SetUInt(WarningDlg.PARA_STYLE_BELL, 9, 1);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
            // Only one mapping is registered, in the ToEngine direction only.
            converter.Add(0, 1, (int)BriraTor.TalretecParameterID.OPEN_DLG_OPEN_REQUEST_PASSWORD,
                                1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);

            return converter;
        }
        #endregion
    }
}
