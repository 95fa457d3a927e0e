/*
 * A static method returns the string the native value format builds from the fixed arguments 1042
 * and 0. Dispose releases nothing.
 */
using System;
using System.Runtime.InteropServices;
using AlbeNia;
using TalretecOfficeUtil;
using TalretecOfficeUtil.Value;

namespace BrineVo
{
    public class ValueFormatDataProxy : IDisposable
    {
        unsafe CValueFormat* test;
        #region constructor, destructor
        public ValueFormatDataProxy()
        {
        }

        public static unsafe string GetValFormatSelIndex()
        {
            string ret = MarshalUtil.ToNetString(CValueFormat.Get3ItemChangeString(1042, 0));

            return ret;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
