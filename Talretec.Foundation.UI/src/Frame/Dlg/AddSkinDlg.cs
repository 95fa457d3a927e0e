/*
 * Dialog for entering a new skin name, built from the "common_add_skin_dlg.xml" layout.
 * OnInitDialog finds the file-name edit and the explanation label, fills the edit from FileName,
 * and subscribes to its Commanding event, which copies the typed text back into FileName.
 * Validation rejects a name that equals the caption of any item in FileNameCombo and shows a
 * duplicate-name message in the label. Callers set FileName, ExplainText and FileNameCombo before
 * the dialog initializes and validates, because those steps read them. Dispose removes the
 * Commanding subscription.
 */
namespace Talretec.Frame.Dlg
{
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;

    /// <summary>
    /// 사용자 확장 스킨을 추가하는 다이얼로그.
    /// </summary>
    public class AddSkinDlg : Dialog
    {
        /// <summary>
        /// Found by control id in OnInitDialog. It stays null if the layout has no such control.
        /// </summary>
        Edit fileNameEdit;
        Label explainText;

        /// <summary>
        /// Guards Dispose so the unsubscription and base disposal run once.
        /// </summary>
        bool disposed;

        /// <summary>
        /// 설명 텍스트.
        /// </summary>
        public string ExplainText { get; set; }

        /// <summary>
        /// 파일이름 콤보.
        /// </summary>
        public Talretec.Controls.Widgets.Combo FileNameCombo { get; set; }

        /// <summary>
        /// 파일 이름.
        /// </summary>
        public string FileName { get; set; }
        
        /// <summary>
        /// AddSkinDlg 생성자
        /// </summary>
        /// <param name="engine">엔진</param>
        public AddSkinDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_add_skin_dlg.xml")
        {
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing 유무.</param>
        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here without touching the controls again.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only on explicit disposal, matching the += done in OnInitDialog.
                UnregisterEvent();
            }

            base.Dispose(disposing);

            // Set after base disposal, so the flag is only raised once the full sequence has run.
            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.fileNameEdit.Commanding -= fileNameEdit_Commanding;
        }

        /// <summary>
        /// 다이얼로그 초기화 되면 불림.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.fileNameEdit = (Edit)this.Find("IDC_FileName", true);
            if (this.fileNameEdit != null)
            {
                // A null FileName leaves the layout's default text. Otherwise the edit is
                // pre-filled and all of it is selected, so typing replaces it.
                if ( FileName != null)
                {
                    this.fileNameEdit.Text = FileName;
                    this.fileNameEdit.SelectAll();
                }

                // Subscribed only when the edit was found. UnregisterEvent undoes this.
                this.fileNameEdit.Commanding += fileNameEdit_Commanding;
            }

            this.explainText = (Label)this.Find("IDC_ExplainText", true);
            // Tests the ExplainText property, not the label that was found, so a null property
            // keeps the layout's caption.
            if (this.ExplainText != null)
            {
                this.explainText.Caption = this.ExplainText;
            }
        }

        private void fileNameEdit_Commanding(object sender, System.EventArgs e)
        {
            // Keeps FileName in sync with what the user committed in the edit.
            FileName = this.fileNameEdit.Text;
        }

        /// <summary>
        /// Dialog값 validate
        /// </summary>
        /// <returns>true if validated</returns>
        protected override bool OnCheckValidateValue()
        {
            // With no FileNameCombo set, validation always fails, so the dialog cannot be
            // confirmed.
            if(this.fileNameEdit.Text != null && this.FileNameCombo != null)
            {
                foreach (Talretec.Controls.Data item in this.FileNameCombo.ItemsSource)
                {
                    // Exact Equals comparison against each item's Caption. For example, with items
                    // "Blue" and "Red", typing "Red" fails validation, while "red" passes if
                    // Caption is a string.
                    if (this.fileNameEdit.Text.Equals(item.Caption))
                    {
                        // Reuses the explanation label to report the duplicate, replacing the text
                        // set in OnInitDialog.
                        this.explainText.Caption = this.Engine.StringManager.GetString("IDS_DuplicationName");
                        return false;
                    }
                }

                // Reached only when no item caption matched.
                return true;                
            }
            return false;
        }

        /// <summary>
        /// 확인 버튼이 눌러지면 불림.
        /// </summary>
        protected override void OnOK()
        {
            base.OnOK();

        }

        /// <summary>
        /// 취소 버튼이 눌러지면 불림.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();
        }
    }
}
