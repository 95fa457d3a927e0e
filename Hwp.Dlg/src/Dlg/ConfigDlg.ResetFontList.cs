using System;

namespace Hwp.Dlg
{
    sealed partial class ConfigDlg
    {
        /// <summary>
        /// The font page's "default" button: the defaults of the font and hyperlink settings are
        /// the engine's, so its config code puts them back into the page's controls.
        /// </summary>
        private void ResetFontListButton_Commanding(object sender, EventArgs e)
        {
            Native.Invoke("ResetFontList");
        }
    }
}
