using System;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Product information. The caller fills the dialog set: items 1 to 4 are the product lines
    /// (name, edition, ..., version) and items 5 to 11 the product folders.
    /// </summary>
    public class AboutDlg : ParameterSetDlg
    {
        public const int PRODUCT_INFO_FIRST = 1;
        public const int PRODUCT_INFO_LAST = 4;
        public const int FOLDER_INFO_FIRST = 5;
        public const int FOLDER_INFO_LAST = 11;

        public AboutDlg(Engine engine)
            : base(engine, "common_about_dlg.xml")
        {
        }

        /// <summary>
        /// Each control is filled when the layout has it; items missing from the set are skipped.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Label logo = Find("IDC_Logo") as Label;
            if (logo != null)
            {
                logo.Image = Engine.ImageManager.GetImage("lg_appicon.xaml");
            }

            Edit productInfo = Find("IDC_ProductInfo") as Edit;
            if (productInfo != null)
            {
                productInfo.Text = JoinItems(PRODUCT_INFO_FIRST, PRODUCT_INFO_LAST);
            }

            Edit folderInfo = Find("IDC_FolderInfo") as Edit;
            if (folderInfo != null)
            {
                folderInfo.Text = JoinItems(FOLDER_INFO_FIRST, FOLDER_INFO_LAST);
            }

            Edit copyrightInfo = Find("IDC_CopyrightInfo") as Edit;
            if (copyrightInfo != null)
            {
                // The NotForSale option selects the trial wording; anything else gets the
                // full-version text.
                StringBuilder text = new StringBuilder();
                if (Engine.Framework.IsOption("NotForSale"))
                {
                    text.Append(Engine.StringManager.GetString("IDS_UseContractContents_Trial"));
                }
                else
                {
                    text.Append(Engine.StringManager.GetString("IDS_UseContractContents_Fullversion"));
                }
                text.Append(Environment.NewLine);
                text.Append(Engine.StringManager.GetString("IDS_Copyright"));
                copyrightInfo.Text = text.ToString();
            }
        }

        /// <summary>
        /// The non-empty string items first..last, one per line.
        /// </summary>
        private string JoinItems(int first, int last)
        {
            StringBuilder text = new StringBuilder();
            if (Set == null)
            {
                return string.Empty;
            }

            for (int itemId = first; itemId <= last; itemId++)
            {
                if (Set.ItemExist(itemId) == false)
                {
                    continue;
                }

                string value = Set.GetString(itemId);
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                if (text.Length > 0)
                {
                    text.Append(Environment.NewLine);
                }
                text.Append(value);
            }
            return text.ToString();
        }
    }
}
