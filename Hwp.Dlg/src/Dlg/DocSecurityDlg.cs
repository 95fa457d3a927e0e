/*
 * Shows the document security level as a choice between a low and a high radio button, and writes
 * the choice back into the dialog's parameter set. OK writes only the low or the high value.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// 문서 보안 대화 상자.
    /// </summary>
    internal sealed class DocSecurityDlg : ParameterSetDlg
    {
		private const int MOLECULE_DOCUMENT_SECURITY_LEVEL = 28673;
		private const int _DOCUMENT_SECURITY_LEVEL_LOW     = 0;
		private const int _DOCUMENT_SECURITY_LEVEL_NORMAL  = 1;
		private const int _DOCUMENT_SECURITY_LEVEL_HIGH    = 2;
		private const int _DOCUMENT_SECURITY_LEVEL_HIGHEST = 3; 
        public DocSecurityDlg(Engine engine) : base(engine, "hwp_document_security_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            
            // Any value other than _DOCUMENT_SECURITY_LEVEL_LOW, whether 1, 2 or 3, checks the
            // high radio; a stored 3 is therefore saved back as 2 after OK.
            int nLevel = base.Set.GetInt(MOLECULE_DOCUMENT_SECURITY_LEVEL);
            Radio _Radio = null;
            if (nLevel  == _DOCUMENT_SECURITY_LEVEL_LOW)
				_Radio = this.Find("IDC_RADIO_LEVEL_LOW", true) as Radio;
			else
				_Radio = this.Find("IDC_RADIO_LEVEL_HIGH", true) as Radio;            
     
			_Radio.IsChecked = true;
        }

		protected override void OnOK()
		{			
			// The high radio decides; any other state, including neither radio checked, saves the
			// low level.
			if ((this.Find("IDC_RADIO_LEVEL_HIGH", true) as Radio).IsChecked == true)
				base.Set.SetInt( MOLECULE_DOCUMENT_SECURITY_LEVEL, 4, _DOCUMENT_SECURITY_LEVEL_HIGH );
			else
				base.Set.SetInt( MOLECULE_DOCUMENT_SECURITY_LEVEL, 4, _DOCUMENT_SECURITY_LEVEL_LOW );
			
			base.OnOK();
		}		
    }
}
