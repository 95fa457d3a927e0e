using AlbeNia;
using Xunit;

namespace BrineVo.Tests
{
    /// <summary>
    /// The file dialogs set up their custom items and read them back after the user closed the
    /// dialog: check boxes, control states, the chosen file type, the folder.
    /// </summary>
    public class ExplorerStyleFileDlgTests
    {
        [Fact]
        public void CustomItemsAndChosenTypeReadBackWhatWasSet()
        {
            using (var dlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, null))
            {
                dlg.SetFilter("Document (*.hwp)|*.hwp|PDF (*.pdf)|*.pdf||");
                dlg.SetFilterIndex(2);
                dlg.SetFolder("/tmp/docs");
                dlg.AddCheck(101, "Open after saving", true);
                dlg.AddMenu(102, "Tools");
                dlg.SetControlState(102, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);

                Assert.Equal("*.pdf", dlg.GetSelectedFileType());
                Assert.Equal(1, dlg.GetFilterIndex("*.PDF", true));
                Assert.Equal(-1, dlg.GetFilterIndex("*.PDF", false));
                Assert.True(dlg.GetCheckButtonState(101));
                dlg.SetCheckButtonState(101, false);
                Assert.False(dlg.GetCheckButtonState(101));
                Assert.Equal(ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE, dlg.GetControlState(101));
                Assert.Equal(ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE, dlg.GetControlState(102));
                Assert.Equal(ExplorerStyleFileDlg.CTRL_STATE.CTRL_INACTIVE, dlg.GetControlState(103));
                Assert.Equal("/tmp/docs", dlg.GetFolder());
                Assert.Equal(0, dlg.GetPathCount());
                Assert.Null(dlg.GetPathName());
                Assert.Null(dlg.GetFileName());
            }
        }

        [Fact]
        public void SecondDisposeDoesNothing()
        {
            var dlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, null);
            dlg.Dispose();
            Assert.Null(Record.Exception(() => dlg.Dispose()));
        }
    }
}
