using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.Dlg
{
    /// <summary>
    /// The people of one role (author, editor...) of a bibliography source. The source dialog
    /// hands it the source's name array with an empty name set at its end: OK fills that set
    /// with the typed surname, middle and given names under the role; Delete takes a listed
    /// person of the role out of the array.
    /// </summary>
    internal sealed class AddBibliographyNameDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        // items of a name set, as the source dialog reads them
        private const int NameType = 16445;
        private const int SortName = 16446;
        private const int SurName = 16447;
        private const int MiddleName = 16448;

        private TalretecParameterArray m_Names;
        private string m_Type;
        private List m_List;
        private Edit m_SurName;
        private Edit m_MiddleName;
        private Edit m_SortName;

        public AddBibliographyNameDlg(Engine engine)
            : base(engine, "hwp_add_bibliography_name_dlg.xml")
        {
        }

        /// <summary>
        /// The name array to edit and the role (the NameType) of the people shown.
        /// </summary>
        public void SettingArray(TalretecParameterArray names, string type)
        {
            m_Names = names;
            m_Type = type;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            m_List = Find("IDC_BIB_NAME_LIST", true) as List;
            m_SurName = Find("IDC_BIB_NAME_SURNAME", true) as Edit;
            m_MiddleName = Find("IDC_BIB_NAME_MIDDLE", true) as Edit;
            m_SortName = Find("IDC_BIB_NAME_SORTNAME", true) as Edit;

            Button delete = Find("IDC_BIB_NAME_DELETE", true) as Button;
            if (delete != null)
                delete.Commanding += new EventHandler(OnDelete);

            FillList();
        }

        protected override void OnOK()
        {
            int count = m_Names == null ? 0 : m_Names.GetCount();
            if (count > 0)
            {
                // The slot the source dialog made is the last one of the array.
                TalretecParameterSet name = m_Names.GetItemSet(count - 1);
                if (name != null)
                {
                    bool any = SetName(name, SurName, m_SurName);
                    any |= SetName(name, MiddleName, m_MiddleName);
                    any |= SetName(name, SortName, m_SortName);
                    if (any)
                        name.SetString(NameType, m_Type);
                    m_Names.SetItemSet(count - 1, name);
                }
            }
            base.OnOK();
        }

        private static bool SetName(TalretecParameterSet name, int item, Edit edit)
        {
            string text = edit == null ? null : edit.Text;
            if (string.IsNullOrEmpty(text))
            {
                name.RemoveItem(item);
                return false;
            }
            name.SetString(item, text.Trim());
            return true;
        }

        /// <summary>
        /// Lists the people of the role: "surname middle, given".
        /// </summary>
        private void FillList()
        {
            if (m_List == null || m_Names == null)
                return;
            m_List.Clear();
            int count = m_Names.GetCount();
            for (int i = 0; i < count; ++i)
            {
                TalretecParameterSet name = m_Names.GetItemSet(i);
                if (IsOfType(name))
                    m_List.Add(new Data(FormatName(name), null, i));
            }
        }

        private bool IsOfType(TalretecParameterSet name)
        {
            return name != null && name.ItemExist(NameType)
                && string.Equals(name.GetString(NameType), m_Type, StringComparison.OrdinalIgnoreCase);
        }

        private static string FormatName(TalretecParameterSet name)
        {
            string text = name.ItemExist(SurName) ? name.GetString(SurName) : "";
            if (name.ItemExist(MiddleName))
                text = (text + " " + name.GetString(MiddleName)).Trim();
            if (name.ItemExist(SortName))
                text = text.Length > 0 ? text + ", " + name.GetString(SortName) : name.GetString(SortName);
            return text;
        }

        /// <summary>
        /// Takes the selected person out of the array; the later entries move up by one.
        /// </summary>
        private void OnDelete(object sender, EventArgs e)
        {
            if (m_List == null)
                return;
            Data data = m_List.SelectedItem;
            if (data == null || !(data.Tag is int))
                return;

            int index = (int)data.Tag;
            int count = m_Names.GetCount();
            for (int i = index + 1; i < count; ++i)
                m_Names.SetItemSet(i - 1, m_Names.GetItemSet(i));
            m_Names.SetCount(count - 1);
            FillList();
        }
    }
}
