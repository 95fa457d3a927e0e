/*
 * Carries a group index, an item index within that group and a validity flag, all fixed at
 * construction. Disposal does nothing but suppress finalization.
 */
using System;
using System.Runtime.ExceptionServices;


namespace HslAppModule
{
    public class HslThumbnailInsertCursor : System.IDisposable
    {
        private int m_GroupIndex;
        private int m_ItemIndex;
        private bool m_IsValid;

        public HslThumbnailInsertCursor(int groupIndex, int itemIndex, bool isValid)
        {
            m_GroupIndex = groupIndex;
            m_ItemIndex = itemIndex;
            m_IsValid = isValid;
        }

        #region HandleProcessCorruptedStateExceptions	

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        public int GetGroupIndex()
        {
            return m_GroupIndex;
        }

        public int GetItemIndex()
        {
            return m_ItemIndex;
        }

        /// <summary>
        /// The flag is returned as passed in; nothing here checks it against the indices.
        /// </summary>
        public bool IsValid()
        {
            return m_IsValid;
        }
    }
}
