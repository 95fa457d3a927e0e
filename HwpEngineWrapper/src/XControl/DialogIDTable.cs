using System.Collections.Generic;

namespace XControl
{
    /// <summary>
    /// The control ids of one dialog (or of one page of it): string id to native numeric id. A
    /// dialog's table holds its pages' tables as children.
    /// </summary>
    public sealed class DialogIDTable
    {
        private readonly string m_DialogID;
        private readonly List<DialogID> m_IDs = new List<DialogID>();
        private readonly List<DialogIDTable> m_Children = new List<DialogIDTable>();

        public DialogIDTable(string dialogID)
        {
            m_DialogID = dialogID;
        }

        public string GetDialogID()
        {
            return m_DialogID;
        }

        public void Add(DialogID id)
        {
            m_IDs.Add(id);
        }

        public void AddChildTable(DialogIDTable table)
        {
            m_Children.Add(table);
        }

        public int GetCount()
        {
            return m_IDs.Count;
        }

        public DialogID GetID(int index)
        {
            return m_IDs[index];
        }

        /// <summary>
        /// Null past the last child, which ends the callers' scans.
        /// </summary>
        public DialogIDTable GetChildTableByIndex(int index)
        {
            if (index < 0 || index >= m_Children.Count)
                return null;
            return m_Children[index];
        }

        /// <summary>
        /// The numeric id of a control of this table or of a child table; 0 when none has it.
        /// </summary>
        public uint GetNumericID(string stringID)
        {
            foreach (DialogID id in m_IDs)
            {
                if (id.GetStringID() == stringID)
                    return id.GetNumericID();
            }
            foreach (DialogIDTable child in m_Children)
            {
                uint n = child.GetNumericID(stringID);
                if (n != 0)
                    return n;
            }
            return 0;
        }

        /// <summary>
        /// The string id of a numeric id, or null when none has it.
        /// </summary>
        public string GetStringID(uint numericID)
        {
            foreach (DialogID id in m_IDs)
            {
                if (id.GetNumericID() == numericID)
                    return id.GetStringID();
            }
            foreach (DialogIDTable child in m_Children)
            {
                string s = child.GetStringID(numericID);
                if (s != null)
                    return s;
            }
            return null;
        }
    }
}
