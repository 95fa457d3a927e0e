using Hwp.Dlg;
using Talretec.Office.Dlg;
using Xunit;

namespace Hwp.Dlg.Tests
{
    public class DlgFactoryTests
    {
        /// <summary>
        /// Dialog lookup by name searches the Hwp.Dlg assembly alone (creating a dialog needs
        /// WPF, which does not run here).
        /// </summary>
        [Fact]
        public void FactorySearchesOnlyTheHwpDialogAssembly()
        {
            IDlgAssemblyComparer comparer = new HwpDlgFactory(null);

            Assert.Equal(0, comparer.Compare("Hwp.Dlg"));
            Assert.NotEqual(0, comparer.Compare("Talretec.Office"));
        }
    }
}
