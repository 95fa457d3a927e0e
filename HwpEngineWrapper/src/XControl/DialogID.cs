namespace XControl
{
    /// <summary>
    /// One control of a dialog's id table: the string id of the layout and the numeric id of the
    /// native dialog resource. A dummy id has no control behind it.
    /// </summary>
    public sealed class DialogID
    {
        private readonly string m_StringID;
        private readonly uint m_NumericID;
        private readonly bool m_IsDummy;

        public DialogID(string stringID, uint numericID, bool isDummy = false)
        {
            m_StringID = stringID ?? string.Empty;
            m_NumericID = numericID;
            m_IsDummy = isDummy;
        }

        public string GetStringID()
        {
            return m_StringID;
        }

        public uint GetNumericID()
        {
            return m_NumericID;
        }

        public bool IsDummy()
        {
            return m_IsDummy;
        }
    }
}
