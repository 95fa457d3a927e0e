/*
 * Fills the error page's three text blocks from localized resources; the third resource string
 * goes into the block named text4.
 */
namespace EvriLor.Update.Web
{
    /// <summary>
    /// ErrorOccuredPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ErrorOccuredPage
    {

        public ErrorOccuredPage()
        {
            InitializeComponent();
            text1.Text = EvriLor.Properties.Resources.UpdatePage_ErrorOccuredPage_Text1;
            text2.Text = EvriLor.Properties.Resources.UpdatePage_ErrorOccuredPage_Text2;
            text4.Text = EvriLor.Properties.Resources.UpdatePage_ErrorOccuredPage_Text3;
        }
    }
}
