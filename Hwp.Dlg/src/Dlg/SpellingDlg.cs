/*
 * Spelling dialog that wires up a feedback button and answers three user-defined method calls.
 * OnInitDialog finds the button, hides it when the DisableOnlineService option is set, and
 * subscribes FeedBack_Commanding; Dispose removes that handler. OnUserDefinedMethod sets the sign
 * image from an int code. It also toggles or refreshes the guide text box, whose text comes from
 * GetAssistText. GetAssistText reads keyed items from the parameter set and turns the spell
 * manager proxy's help document into plain text.
 */
using System;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using BrineVo;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    sealed class SpellingDlg : Dialog
    {
        /// <summary>
        /// Kept so that Dispose can detach the same handler OnInitDialog attached. It stays null if
        /// the layout has no such button.
        /// </summary>
        private Button supportFeedback;
        /// <summary>
        /// Flipped on each UDM_ShowAssistWindow call. Because it starts false, the first call shows
        /// the guide.
        /// </summary>
        private bool isShowSpellGuide;
        /// <summary>
        /// Guards Dispose so that the unsubscribe and the base dispose run only once.
        /// </summary>
        private bool disposed;

        public SpellingDlg(Engine engine) : base(engine, "common_spelling_dlg_hwp.xml", "SpellingDlg")
       
        {
        }
        /// <summary>
        /// Detaches the handler only on explicit disposal. The base dispose runs in both cases, and
        /// only after that is the flag set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (this.supportFeedback != null)
                    supportFeedback.Commanding -= this.FeedBack_Commanding;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            supportFeedback = Find("IDC_Support_Feedback", true) as Button;
            if (supportFeedback != null)
            {
                // The button is only collapsed here, and the handler below is attached in either
                // case.
                if (Engine.Framework.IsOption("DisableOnlineService"))
                    supportFeedback.Visibility = AttrType.Visibility.Collapse;
                supportFeedback.Commanding += this.FeedBack_Commanding;
            }
        }

        /// <summary>
        /// Passes the path manager's version name to the user feedback helper.
        /// </summary>
        private void FeedBack_Commanding(object sender, EventArgs e)
        {
            string version = Engine.PathManager.VersionName;
            HelpUtil.DoUserFeedback(Engine, version);
        }

        /// <summary>
        /// Returns true for the three method names handled here and false for any other, so unknown
        /// methods are reported as unhandled.
        /// </summary>
        protected override bool OnUserDefinedMethod(
            string method,
            ref BriraTor.TalretecParameterSet args,
            ref BriraTor.TalretecParameterSet result)
        {
            if (method == "UDM_UpdateSignImage")
            {
                Label signLabel = Find("SignImage", true) as Label;
                // The int at key 1 picks the image: 0 is grey, 2 red, 3 yellow, 4 green and 6
                // violet. Any other value, such as 1 or 5, falls through to blue.
                int type = args.GetInt(1);
                if (type == 0)
                    signLabel.Image = this.Engine.ImageManager.GetImage("dlg_spelling_grey.png");
                else if (type == 2)
                    signLabel.Image = this.Engine.ImageManager.GetImage("dlg_spelling_red.png");
                else if (type == 3)
                    signLabel.Image = this.Engine.ImageManager.GetImage("dlg_spelling_yellow.png");
                else if (type == 4)
                    signLabel.Image = this.Engine.ImageManager.GetImage("dlg_spelling_green.png");
                else if (type == 6)
                    signLabel.Image = this.Engine.ImageManager.GetImage("dlg_spelling_violet.png");
                else
                    signLabel.Image = this.Engine.ImageManager.GetImage("dlg_spelling_blue.png");
                return true;
            }

            if (method == "UDM_ShowAssistWindow")
            {
                RichEdit richTextBoxGuide = Find("IDC_SpellGuideEdit", true) as RichEdit;
                if (richTextBoxGuide != null)
                {
                    string text = GetAssistText(ref args);
                    // The flag is flipped before it is applied. With the flag false, a call sets
                    // it true and shows the guide, and the next call collapses it again. The text
                    // is replaced either way.
                    this.isShowSpellGuide = !this.isShowSpellGuide;
                    richTextBoxGuide.Visibility = (this.isShowSpellGuide ? AttrType.Visibility.Show : AttrType.Visibility.Collapse);
                    richTextBoxGuide.Text = text;
                }
                // Height is recomputed even when the guide control isn't found.
                this.UpdateHeight();
                return true;
            }

            if (method == "UDM_ChangeAssistWindow")
            {
                RichEdit richTextBoxGuide = Find("IDC_SpellGuideEdit", true) as RichEdit;
                if (richTextBoxGuide != null)
                {
                    // Unlike the show case, this only replaces the text and leaves the visibility
                    // as it is.
                    string strGuide = GetAssistText(ref args);
                    richTextBoxGuide.Text = strGuide;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns empty when key 40961 is missing or holds -1, or when the guide control can't be
        /// found. Otherwise it asks the spell manager proxy for a flow document built from the
        /// string at key 40965. It returns that document's plain text, or the guide's current text
        /// if the proxy returns null.
        /// </summary>
        private string GetAssistText(ref BriraTor.TalretecParameterSet args)
        {
            if (!args.ItemExist(40961))
                return string.Empty;
            int nGuideTextIndex = args.GetInt(40961);
            if (nGuideTextIndex == -1)
                return string.Empty;

            string szSpellCheckGuideCode = args.GetString(40962);
            int nGuideCode = args.GetInt(40963);
            string szSrc = args.GetString(40965);

            RichEdit richGuide = this.Find("IDC_SpellGuideEdit", true) as RichEdit;
            if (richGuide == null)
                return string.Empty;

            System.Windows.Documents.FlowDocument doc_result = SpellManagerProxy.GetInstance().MakeDispalyHelpMessage(szSrc);
            string strHelp = "";
            if (doc_result != null)
            {
                // A TextRange from ContentStart to ContentEnd flattens the whole flow document to
                // plain text.
                string doc_text = new System.Windows.Documents.TextRange(doc_result.ContentStart, doc_result.ContentEnd).Text;
                strHelp += doc_text;
            }
            else
            {
                strHelp = richGuide.Text;
            }
            return strHelp;
        }
    }
}
