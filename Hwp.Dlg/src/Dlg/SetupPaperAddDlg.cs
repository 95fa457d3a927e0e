/*
 * Dialog for naming a new user-defined paper size. On open, its page fills the name combo from a
 * stored history and proposes the first numbered default name not already taken. While the user
 * types, the OK button is enabled only for a non-empty name. On OK, the name is rejected if it is
 * empty, already defined or contains "[::]"; otherwise it is pushed to the front of the history
 * and saved. The owning dialog exposes the accepted name afterwards through the page.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Dialog = Hwp.XControl.Dialog;
using BriraTor;
using System.Collections.Generic;
using System.Linq;


namespace Hwp.Dlg
{
    sealed class SetupPaperAddDlg_CommonPage : DialogPage
    {
        /// <summary>
        /// The paper-name combo, looked up in OnInitControls; the other methods rely on it having
        /// been set there first.
        /// </summary>
        AbstractControl m_PaperName;
        /// <summary>
        /// Filled only when OK is pressed, so it stays null if the dialog is cancelled.
        /// </summary>
        string m_PaperNameText;

        protected override void OnInitControls(ControlEventManager eventManager)
        {
            base.OnInitControls(eventManager);

            m_PaperName = AbstractControlGroup.Get("IDC_COMBO_PAPER_NAME");

            // Registering the combo for update-UI makes OnUpdateUI run as its text changes, which
            // keeps the OK button state current.
            eventManager.AddUpdateUI(m_PaperName, null);
        }

        /// <summary>
        /// Fills the combo with history first, then sets a generated default as its text.
        /// </summary>
        protected override void OnInitPage()
        {
            base.OnInitPage();

            // 히스토리 읽기
            List<string> list = LoadPaperHistory();

            string pre = Resource.GetString("IDS_USERDEFPAPER_PREFIX");
            string name = null;

            m_PaperName.MaxLength = 50;

            // A null list means the native load failed; the combo then simply starts empty.
            if (list != null)
                foreach (string i in list)
                    m_PaperName.AddItem(i, null, null);

            // Tries n = 1, 2, 3 and so on until the formatted name is not found as an existing
            // user paper. For example, if the names for 1 and 2 already exist, the name for 3 is
            // chosen.
            for (int n = 1; name == null; ++n)
            {
                name = string.Format(pre, n);

                if (Native.IHwpPaperList.FindUserDefPaper(name) != -1)
                    name = null;
           }
            m_PaperName.Text = name;
        }

        /// <summary>
        /// The tag is ignored: OK is enabled exactly when the combo text is non-null and non-empty.
        /// </summary>
        protected override void OnUpdateUI(string tag)
        {
            string text = m_PaperName.CurrentText;
            AbstractControlGroup.Get("IDOK").IsEnabled = text != null && text.Length > 0;
        }

        /// <summary>
        /// Returning false before base.OnOk means the base handling is never reached; each
        /// rejection with a message box uses caption IDS_USERDEFPAPER.
        /// </summary>
        public override bool OnOk()
        {
            m_PaperNameText = m_PaperName.CurrentText;

            if (m_PaperNameText == null || m_PaperNameText.Length == 0)
                return false;

            // Duplicate names are rejected against the native list of user-defined papers, the
            // same check used to pick the default name.
            if (Native.IHwpPaperList.FindUserDefPaper(m_PaperName.CurrentText) != -1)
            {
                var caption = Resource.GetString("IDS_USERDEFPAPER");
                var text = Resource.GetString("IDS_ERROR_USERDEFPAPER");
                Engine.Framework.ShowMessageBox(text, caption, 0x30);
                return false;
            }

            if (m_PaperNameText.Contains("[::]"))
            {
                var caption = Resource.GetString("IDS_USERDEFPAPER");
                var text = Resource.GetString("IDS_ERROR_USERDEFPAPER_INVALID_STR");
                Engine.Framework.ShowMessageBox(text, caption, 0x30);
                return false;
            }

            // The accepted name is inserted into the combo's MRU list at index 0, and the combo's
            // full item list is then saved as the new history.
            ControlHelper.AddTextToMRUList(m_PaperName, m_PaperNameText, 0);

            SavePaperHistory(ControlHelper.ItemsToStringList(m_PaperName));

            return base.OnOk();
        }

        /// <summary>
        /// Asks the native side for the stored history. Returns null when the call fails, and an
        /// empty list when it succeeds but item 0x2 is absent or null.
        /// </summary>
        List<string> LoadPaperHistory()
        {

            TalretecParameterSet inputSet = CreateManagedParameterSet(0x1);
            TalretecParameterSet resultSet = CreateManagedParameterSet(0x2);

            if (!Native.Invoke("LoadPaperHistory", ref inputSet, ref resultSet))
                return null;

            var ret = new List<string>();

            if (resultSet.ItemExist(0x2))
            {
                TalretecParameterArray array = resultSet.GetItemArray(0x2);
                if (array != null)
                {
                    int count = array.GetCount();
                    for (int i = 0; i < count; ++i)
                        ret.Add(array.GetString(i));
                }
            }
            return ret;
        }

        /// <summary>
        /// Sends the list to the native side with its count in item 0x1 and the names in array item
        /// 0x2. The array is only created when there is at least one name.
        /// </summary>
        bool SavePaperHistory(List<string> list)
        {
            TalretecParameterSet inputSet = CreateManagedParameterSet(0x1);
            inputSet.SetInt(0x1, 0x5, list.Count);

            if (list.Count > 0)
            {
                const int MAX_COUNT = 0x14;

                TalretecParameterArray paperNameArray = new TalretecParameterArray(list.Count);
                inputSet.SetItemArray(0x2, paperNameArray);

                // At most MAX_COUNT (0x14, i.e. 20) names are written into the array.
                for (int i = 0; i < list.Count && i < MAX_COUNT; ++i)
                    paperNameArray.SetString(i, list[i]);
            }

            return Native.Invoke("SavePaperHistory", inputSet);
        }

        public string GetPaperName()
        {
            return m_PaperNameText;
        }
    }

    /// <summary>
    /// The page is created here and passed to the base constructor, so Page is always a
    /// SetupPaperAddDlg_CommonPage.
    /// </summary>
    sealed class SetupPaperAddDlg : Dialog
    {
        public SetupPaperAddDlg(Talretec.Controls.Engine engine) :
            base(engine, "hwp_setup_paper_add_dlg.xml", new SetupPaperAddDlg_CommonPage())
        {
        }

        /// <summary>
        /// Returns null unless OK succeeded on the page.
        /// </summary>
        public string GetPaperName()
        {
            return ((SetupPaperAddDlg_CommonPage)this.Page).GetPaperName();
        }
    }
}
