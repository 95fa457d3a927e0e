/*
 * Dialog for choosing the text encoding of a file while previewing the result. The caller passes
 * the path through SetPreviewText before the dialog initializes. OnInitDialog then fills the
 * code-page table, picks a default code page, fills the other-encodings combo and shows a first
 * preview. Each radio or combo change calls UpdatePreview, which asks the engine to decode the
 * file with the chosen code page and records that code page in CodePage. After the dialog closes,
 * CodePage therefore holds the last previewed encoding. On its first activation the dialog sends
 * the engine one preview notification with its window handle.
 */
using Talretec.Controls.Views;
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Collections.Generic;
using System.Linq;
using HwordAppModule;

namespace Hword.Dlg
{
	/// <summary>
	/// TextCode Dialog Class
	/// </summary>
	public class TextCode : Dialog
	{
		#region Member Variable
		/// <summary>
		/// Code page used for the system-default choice: EUC-KR under the ko-KR culture, otherwise
		/// the code page returned by GetACP.
		/// </summary>
		private HwordDefine.CodePage defaultCodePage;
		private string filePath;
		/// <summary>
		/// Set on first activation so that the preview notification is sent only once per dialog.
		/// </summary>
		private bool sendNodifyMessage;

		public HwordDefine.CodePage CodePage
		{
			get;
			private set;
		}

		/// <summary>
		/// Maps each code page to the string-resource id of its display name; _InitCodePage fills
		/// it.
		/// </summary>
		private Dictionary<HwordDefine.CodePage, string> CodePageText = new Dictionary<HwordDefine.CodePage, string>();
		#endregion

		#region Public Method
		/// <summary>
		/// TextCode Dialog Class 생성자.
		/// </summary>
		public TextCode(Engine engine)
			: base(engine, "hword_text_code.xml")
		{
		}
        #endregion

        #region Protected Method

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each code page may appear only once, and a
        /// second call on the same instance would throw.
        /// </summary>
        private void _InitCodePage()
        {
            CodePageText.Add(HwordDefine.CodePage.CP_KOREAN_EUCKR, "IDS_CODE_KS");
            CodePageText.Add(HwordDefine.CodePage.CP_KOREAN_WANSUNG, "IDS_CODE_KS_CP949");
            CodePageText.Add(HwordDefine.CodePage.CP_KOREAN_JOHAB, "IDS_CODE_KSSM");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPANESE, "IDS_CODE_SJIS");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLIFIED, "IDS_CODE_GB");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_TRADITIONAL, "IDS_CODE_BIG5");
            CodePageText.Add(HwordDefine.CodePage.DUMMY_CP_UNICODE, "IDS_CODE_UNICODE");
            CodePageText.Add(HwordDefine.CodePage.CP_UTF7, "IDS_CODE_UTF7");
            CodePageText.Add(HwordDefine.CodePage.CP_UTF8, "IDS_CODE_UTF8");
            CodePageText.Add(HwordDefine.CodePage.DUMMY_CP_BIGENDIAN, "IDS_CODE_BIGEND");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_DOS737, "IDS_CODE_GREEK_DOS737");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_DOS869, "IDS_CODE_GREEK_DOS869");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_ISO8859, "IDS_CODE_GREEK_ISO8859");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_WIN1253, "IDS_CODE_GREEK_WIN1253");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_MAC, "IDS_CODE_GREEK_MAC");

            CodePageText.Add(HwordDefine.CodePage.CP_BALT_ISO, "IDS_CODE_BALT_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_BALT_WIN, "IDS_CODE_BALT_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_BALT_DOS, "IDS_CODE_BALT_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_VETNAM_WIN, "IDS_CODE_VETNAM_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_NORDIC_DOS, "IDS_CODE_NORDIC_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTEUROPE_DOS, "IDS_CODE_WESTEUROPE_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTEUROPE_MAC, "IDS_CODE_WESTEUROPE_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTEUROPE_ISO, "IDS_CODE_WESTEUROPE_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTERN, "IDS_CODE_WESTEUROPE_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_ARABIC_WIN, "IDS_CODE_ARABIC_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_ICELANDIC_DOS, "IDS_CODE_ICELANDIC_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_ESTONIAN_ISO, "IDS_CODE_ESTONIAN_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPAN_JIS1990, "IDS_CODE_JAPAN_JIS1990");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPAN_JIS, "IDS_CODE_JAPAN_JIS");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_GB18030, "IDS_CODE_CHINESE_SIMPLE_GB18030");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_GB2312_80, "IDS_CODE_CHINESE_SIMPLE_GB2312_80");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_HZ, "IDS_CODE_CHINESE_SIMPLE_HZ");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_ISO2022, "IDS_CODE_CHINESE_SIMPLE_ISO2022");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_MAC, "IDS_CODE_CHINESE_SIMPLE_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_CNS, "IDS_CODE_CHINESE_CNS");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_ISO2022, "IDS_CODE_CHINESE_ISO2022");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_MAC, "IDS_CODE_CHINESE_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_CENTRAL_EROUPE_ISO, "IDS_CODE_CENTRAL_EROUPE_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_CENTRAL_EROUPE_DOS, "IDS_CODE_CENTRAL_EROUPE_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_DOS, "IDS_CODE_KIRIL_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_ISO, "IDS_CODE_KIRIL_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_KOI8R, "IDS_CODE_KIRIL_KOI8R");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_KOI8U, "IDS_CODE_KIRIL_KOI8U");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_MAC, "IDS_CODE_KIRIL_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_WIN, "IDS_CODE_KIRIL_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_THAI_WIN, "IDS_CODE_THAI_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_DOS, "IDS_CODE_TURKEY_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_ISO, "IDS_CODE_TURKEY_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_MAC, "IDS_CODE_TURKEY_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_WIN, "IDS_CODE_TURKEY_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_PORTUGAL_DOS, "IDS_CODE_PORTUGAL_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_FRANCE_DOS, "IDS_CODE_FRANCE_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_HEBEW_WIN, "IDS_CODE_HEBEW_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_INTER, "IDS_CODE_EBCDIC_INTER");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_JPN, "IDS_CODE_EBCDIC_JPN");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_GREEK, "IDS_CODE_EBCDIC_GREEK");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_US, "IDS_CODE_EBCDIC_US");
            CodePageText.Add(HwordDefine.CodePage.CP_OEM_ENGLISH, "IDS_CODE_OEM_ENGLISH");
            CodePageText.Add(HwordDefine.CodePage.CP_OEM_KIRIL, "IDS_CODE_OEM_KIRIL");
            CodePageText.Add(HwordDefine.CodePage.CP_US_ASCII, "IDS_CODE_US_ASCII");
        }
        protected override void OnInitDialog()
		{
			base.OnInitDialog();

            _InitCodePage();

            if (HwordApp.ControlEngine.Framework.GetCulture() == "ko-KR")
			    defaultCodePage = HwordDefine.CodePage.CP_KOREAN_EUCKR;
		    else
                defaultCodePage = (HwordDefine.CodePage)NativeMethods.GetACP();

			// 시스템 코드페이지에 따른 출력
			if (CodePageText.Keys.Contains(defaultCodePage))
			{
				Edit CodeEdit = Find("IDC_CodeWindow") as Edit;
				if (CodeEdit != null)
				{
					CodeEdit.Text = HwordApp.Framework.GetString(CodePageText[defaultCodePage]);
				}
			}

			// Etc 코드 콤보박스 앞에 체크박스
			Combo Etc = Find("IDC_TextCP") as Combo;
			if (Etc != null)
			{
				Etc.Commanding += codeType_Commanding;

				// ToList takes a snapshot of the keys. Each entry's Tag carries its code page, so
				// the handlers can read it back from the selected item.
				foreach (var key in CodePageText.Keys.ToList())
				{
					Data data = new Data(HwordApp.Framework.GetString(CodePageText[key]));
					data.Tag = key;
					Etc.Add(data);
				}

				// The combo starts on its first entry but disabled, because the system-default
				// radio is checked at start.
				Etc.SelectedIndex = 0;
				Etc.IsEnabled = false;
			}

			// 한/글 코드페이지, 시스템 코드페이지 라디오 버튼
			Radio CodeType = Find("IDS_SystemDefault") as Radio;
			if (CodeType != null)
			{
				CodeType.Commanding += codeWindow_Commanding;
				CodeType.IsChecked = true;
			}

			// Etc 코드 라디오 버튼
			Radio EtcCode = Find("IDS_EtcCode") as Radio;
			if (EtcCode != null)
			{
				EtcCode.Commanding += etcEncode_Commanding;
			}

			// The initial preview also sets CodePage, so closing the dialog without any change
			// yields the default code page.
			UpdatePreview(defaultCodePage);
		}

		protected override void OnActivated()
		{
			base.OnActivated();
			// Only the first activation sends the notification with this dialog's handle; later
			// activations skip it.
			if (!sendNodifyMessage)
			{
				sendNodifyMessage = true;
				HwordApp.Instance.EngineSiteProxy.NotifyDocumentPreview(filePath, GetHandle());
			}
		}
		#endregion

		#region Private Method

		/// <summary>
		/// Choosing other encodings enables the combo and previews whichever entry it currently
		/// holds.
		/// </summary>
		private void etcEncode_Commanding(object sender, EventArgs e)
		{
			Combo Etc = Find("IDC_TextCP") as Combo;

			if (Etc != null)
			{
				Etc.IsEnabled = true;
				UpdatePreview((HwordDefine.CodePage)Etc.GetSelectedItem().Tag);
			}
		}

		/// <summary>
		/// Returning to the system default disables the combo and reverts the preview to
		/// defaultCodePage.
		/// </summary>
		private void codeWindow_Commanding(object sender, EventArgs e)
		{
			Combo Etc = Find("IDC_TextCP") as Combo;

			if (Etc != null)
			{
				Etc.IsEnabled = false;
			}
			UpdatePreview(defaultCodePage);
		}

		/// <summary>
		/// Runs when the combo selection changes; the Tag set in OnInitDialog holds the code page.
		/// </summary>
		private void codeType_Commanding(object sender, EventArgs e)
		{
			Combo Etc = sender as Combo;
			UpdatePreview((HwordDefine.CodePage)Etc.GetSelectedItem().Tag);
		}

		private void UpdatePreview(HwordDefine.CodePage codepage)
		{
			// 미리보기로 텍스트 문서를 출력
			RichEdit Preview = Find("IDC_Preview") as RichEdit;

			// Without a preview control, CodePage is left unchanged.
			if (Preview == null)
			{
				return;
			}

            // The engine decodes the file at filePath, which comes from SetPreviewText, using the
            // given code page number.
            string ss = HwordApp.Instance.EngineProxy.GetPreviewText(filePath, (int)codepage);
            CodePage = codepage;

            Preview.Text = ss;
		}

		#endregion

		/// <summary>
		/// Only stores the path. Call it before the dialog initializes, since OnInitDialog previews
		/// the file. It always returns true.
		/// </summary>
		public bool SetPreviewText(string filePath)
		{
			this.filePath = filePath;
			return true;
		}
    }
}
