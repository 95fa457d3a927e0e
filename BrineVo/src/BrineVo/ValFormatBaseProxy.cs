/*
 * Converts a native value format back to text through valFormatBase. It uses EParseType.PT_USA
 * when isUsaParse is true and EParseType.PT_DOUBLE_X_OPEN otherwise. Dispose calls
 * EmptyImplementEx only on the explicit path.
 */
using System;
using System.Runtime.InteropServices;
using AlbeNia;
using TalretecOfficeUtil;

namespace BrineVo
{
    public partial class ValFormatBaseProxy : IDisposable
    {
        unsafe CValFormatBase* valFormatBase;

        public unsafe string Unparse([MarshalAs(UnmanagedType.U1)] bool isUsaParse)
        {
            string ret = null;
            EParseType parseType = isUsaParse == true ? EParseType.PT_USA : EParseType.PT_DOUBLE_X_OPEN;
            ret = MarshalUtil.ToNetString(valFormatBase->Unparse(parseType));

            return ret;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                EmptyImplementEx();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
