/*
 * Smart tag calls that do nothing: Inst returns null and UpdateSmartTagPos returns false.
 */
using System;

namespace Hword
{
    public class HwordSmartTagManager
    {
        public static HwordSmartTagManager Inst { get { return null; } }
        public bool UpdateSmartTagPos(IntPtr frameHandle, bool reCalc) { return false; }
        public void CloseSmartTag(IntPtr frameHandle, bool allClose=false) { }
    }
}
