/*
 * Dialog factory that acts as its own assembly comparer. Compare returns 0 when the name equals
 * Hwp.Dlg, using a culture-sensitive, case-sensitive comparison.
 */
using Talretec.Office.Dlg;
using Talretec.Controls;

namespace Hwp.Dlg
{
    public sealed class HwpDlgFactory : DlgFactory, IDlgAssemblyComparer
    {
        public HwpDlgFactory(Engine engine) : base(engine)
        {

            this.Comparer = this;
        }

        int IDlgAssemblyComparer.Compare(string assemblyName)
        {
            return string.Compare(assemblyName, "Hwp.Dlg");
        }   
    }
}
