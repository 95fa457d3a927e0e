/*
 * Keeps a list of translate data and a validity table keyed by int type. ClearItem empties the
 * list, resets the valid-data count and marks types 0 to 7 invalid; SetValidData and IsValidData
 * then write and read single flags.
 */
using System;
using System.Collections.Generic;

namespace HwpEngineWrapper
{
    public partial class HwpTranslateManagerCli : IHwpTranslateManagerCli, IDisposable
    {
        private unsafe IHwpTranslate* m_pTranslate;
        private unsafe CHwpTranslateUpdater* m_pUpdater;

        private readonly List<TranslateData> m_TranslateDataList;
        private readonly Dictionary<int, bool> m_isValidData;
        private int m_ValidateTranslateDataCount;

        public virtual void ClearItem()
        {
            m_TranslateDataList.Clear();
            m_ValidateTranslateDataCount = 0;

            for (int i = 0; i < 8; i++)
                m_isValidData[i] = false;
        }

        public void SetValidData(bool valid, int type)
        {
            m_isValidData[type] = valid;
        }

        public bool IsValidData(int type)
        {
            // The indexer throws KeyNotFoundException for a type that neither ClearItem nor
            // SetValidData has written, such as 8 before any SetValidData call for 8.
            return m_isValidData[type];
        }

        public int GetValidateDataCount()
        {
            return m_ValidateTranslateDataCount;
        }

        public int GetDataCount()
        {
            return m_TranslateDataList.Count;
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false, nothing is released.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
