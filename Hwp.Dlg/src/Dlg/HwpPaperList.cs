using BriraTor;

namespace Hwp.Dlg
{
    /// <summary>
    /// The engine's paper list: the standard papers, then the user-set entry, then the papers
    /// the user added by name. Every call goes to the dialog's native code.
    /// </summary>
    public sealed class HwpPaperList
    {
        private const int IndexItem = 2;
        private const int NameItem = 3;
        private const int PaperItem = 4;
        private const int SizeOnlyItem = 5;
        private const int PaperItemSet = 1;

        private readonly NativeInvoker m_Native;

        public HwpPaperList(NativeInvoker native)
        {
            m_Native = native;
        }

        /// <summary>
        /// The name of the paper at index; null past the end of the list.
        /// </summary>
        public string GetPaperName(int index)
        {
            using (TalretecParameterSet args = CreateArgs(index))
            {
                return m_Native.Invoke_string("PaperList::GetPaperName", args);
            }
        }

        /// <summary>
        /// The paper at index; null past the end of the list.
        /// </summary>
        public HWPPAPERINFO GetPaperInfo(int index)
        {
            using (TalretecParameterSet args = CreateArgs(index))
            using (TalretecParameterSet result = new TalretecParameterSet(PaperItemSet))
            {
                if (!m_Native.Invoke("PaperList::GetPaperInfo", args, result) || !result.ItemExist(PaperItem))
                    return null;
                using (TalretecParameterSet pageDef = result.GetItemSet(PaperItem))
                {
                    HWPPAPERINFO paper = PaperLayoutHelper.FromPageDef(pageDef);
                    paper.name = result.ItemExist(NameItem) ? result.GetString(NameItem) : null;
                    return paper;
                }
            }
        }

        /// <summary>
        /// The index of the listed paper of this size (with sizeOnly, whatever its margins); -1
        /// when none.
        /// </summary>
        public int FindPaper(HWPPAPERINFO paper, bool sizeOnly)
        {
            using (TalretecParameterSet args = CreatePaperArgs(paper))
            {
                args.SetInt(SizeOnlyItem, (int)EUnit.Int, sizeOnly ? 1 : 0);
                return m_Native.Invoke_int("PaperList::FindPaper", args);
            }
        }

        /// <summary>
        /// The index of the user-set entry.
        /// </summary>
        public int PaperUserTypeIndex()
        {
            return m_Native.Invoke_int("PaperList::PaperUserTypeIndex");
        }

        /// <summary>
        /// The index of the added paper of this name; -1 when none.
        /// </summary>
        public int FindUserDefPaper(string name)
        {
            using (TalretecParameterSet args = CreateArgs(null))
            {
                args.SetString(NameItem, name);
                return m_Native.Invoke_int("PaperList::FindUserDefPaper", args);
            }
        }

        /// <summary>
        /// Adds a named paper; answers the list's new count, 0 or less when nothing was added.
        /// </summary>
        public int AddPaper(HWPPAPERINFO paper)
        {
            using (TalretecParameterSet args = CreatePaperArgs(paper))
            {
                return m_Native.Invoke_int("PaperList::AddPaper", args);
            }
        }

        public void RemovePaper(int index)
        {
            using (TalretecParameterSet args = CreateArgs(index))
            {
                m_Native.Invoke("PaperList::RemovePaper", args);
            }
        }

        /// <summary>
        /// Keeps the added papers in the user's settings.
        /// </summary>
        public void RegisterUserDefPaper()
        {
            m_Native.Invoke("PaperList::RegisterUserDefPaper");
        }

        private static TalretecParameterSet CreateArgs(int? index)
        {
            TalretecParameterSet args = new TalretecParameterSet(PaperItemSet);
            if (index != null)
                args.SetInt(IndexItem, (int)EUnit.Int, index.Value);
            return args;
        }

        private static TalretecParameterSet CreatePaperArgs(HWPPAPERINFO paper)
        {
            TalretecParameterSet args = CreateArgs(null);
            if (paper.name != null)
                args.SetString(NameItem, paper.name);
            using (TalretecParameterSet pageDef = new TalretecParameterSet((int)ESetIDs.Set_PageDef))
            {
                PaperLayoutHelper.ToPageDef(paper, pageDef);
                args.SetItemSet(PaperItem, pageDef);
            }
            return args;
        }
    }
}
