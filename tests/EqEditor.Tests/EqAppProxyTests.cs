using BrineVo;
using EqAppModule;
using Xunit;

namespace EqEditor.Tests
{
    public class EqAppProxyTests
    {
        /// <summary>
        /// The host's equation goes in through the editor's wrapper as EqEditorApp hands it over;
        /// the fraction and root commands (EqOver, EqSqrt), script typed in the script combo and a
        /// caret move change it, and on exit the host's data set gets the new script back.
        /// </summary>
        [Fact]
        public unsafe void FractionAndRootGoInAtTheCaretOfTheScriptHandedBack()
        {
            EqEngineSet* set = EqEngineSet.Create("x", "HYhwpEQ", 10, 0);
            try
            {
                CEqDataSet managedSet = new CEqDataSet(set);
                using (EqAppProxy app = new EqAppProxy())
                {
                    Assert.True(app.InitInstance(managedSet));
                    app.CopyInitDataSet();

                    Assert.True(app.SendCommandMessage(EqAID.HNCAID_EQ_OVER));
                    app.OnSelScriptCombo("2");
                    Assert.True(app.SendCommandMessage(EqAID.HNCAID_EQ_GO_HOME));
                    Assert.True(app.SendCommandMessage(EqAID.HNCAID_EQ_SQRT));
                    Assert.True(app.IsModified());

                    Assert.True(app.SendCommandMessage(EqAID.HNCAID_EQ_EXIT));
                    app.OnUpdateSet(managedSet);
                    app.ExitInstance();
                }

                Assert.Equal(1, set->result);
                Assert.Equal("sqrt x over 2", EqEngineSet.GetText(set->script));
            }
            finally
            {
                EqEngineSet.Delete(set);
            }
        }
    }
}
