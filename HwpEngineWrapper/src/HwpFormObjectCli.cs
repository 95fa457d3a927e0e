/*
 * Holds an engine form-object pointer handed in by the caller, plus FormAttrItem, a settable
 * record of one attribute's value, type, enabled flag and description. Disposing neither frees nor
 * clears the pointer.
 */
using std;
using System;

using System.Runtime.ExceptionServices;
using System.Windows;

namespace HwpEngineWrapper
{
    public class FormAttrItem
    {
        public object val { get; set; }
        public int type { get; set; }
        public bool enable { get; set; }
        public string description { get; set; }

        public FormAttrItem()
        {
        }
    }

    // HwpFormObject의 Wrapper Class.
    public class HwpFormObjectCli : IHwpFormObjectCli, IDisposable
    {
        /// <summary>
        /// Stored as given; nothing here checks it for null.
        /// </summary>
        private unsafe IHwpFormObject* m_pFormObject;

        public unsafe HwpFormObjectCli(IHwpFormObject* pFormObject)
        {
            m_pFormObject = pFormObject;
        }

        ~HwpFormObjectCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
