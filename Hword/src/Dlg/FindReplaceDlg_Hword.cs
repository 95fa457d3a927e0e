/*
 * Find-and-replace dialog that adds nothing of its own; all its behaviour comes from
 * FindDlg_Hword.
 */
using Talretec.Controls;
namespace Hword.Dlg
{
	public class FindReplaceDlg_Hword : FindDlg_Hword
	{
		#region Public Method
        /// <summary>
        /// Constructor
        /// </summary>
        public FindReplaceDlg_Hword(Engine engine) : base(engine)
        {
        }
        #endregion
	}
}
