/*
 * Delegator that keeps every default hook of DlgDelegator unchanged.
 */
using Talretec.Office.Dlg;
using BriraTor;

namespace Hwp.Dlg
{
    public class ChangeRomanDlgDelegator : DlgDelegator
    {
    }
}
