using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hcl;
using HclAppModule;
using Shared.Tests;
using Xunit;

namespace HCellViewer.Tests
{
    /// <summary>
    /// The viewer's jobs on a workbook, through the wrapper over the engine stand-in as the app's
    /// actors, updaters and file manager drive it.
    /// </summary>
    public class WorkbookJobTests
    {
        private static string TempFile(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "WorkbookJobTests_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Types the text into the active cell through the formula bar's edit and commits it.</summary>
        private static void EditCell(HclDocProxy doc, string text)
        {
            doc.StartEdit(false, false, false);
            doc.ModifyEditText(text.Length, text.Length, text);
            Assert.True(doc.EndEditMode(true));
        }

        private static bool Run(HclFrameProxy frame, int actionId)
        {
            using (BriraTor.TalretecAction action = HclActionManager.GetInstance().CreateAction(frame.GetMarker(), actionId))
            {
                return action.Execute(null);
            }
        }

        [Fact]
        public void DrmRefusesAProtectedWorkbookAndKeepsTheFramesOwn()
        {
            string plainPath = TempFile("a,b\n1,2\n");
            string drmPath = TempFile("DRM\0a,b\n");
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclCommand bold = HclCommand.Create("TestDrmBold");
            bold.ActionId = 50356;
            HclCommandManager commands = new HclCommandManager(null);
            try
            {
                Assert.True(frame.OpenDocument(plainPath, 1u, 0u, null));
                // HclFileManager opens into the current frame when it is empty or the path is an image type
                Assert.False(frame.OpenDocument(drmPath, 1u, 0u, null));
                Assert.False(commands.CheckInsertEnabled(drmPath));

                Assert.Equal(plainPath, frame.GetDocProxy().GetDocumentPath());
                Assert.Equal("a", frame.GetDocProxy().GetSelection(false));
                Assert.True(commands.CheckEnable(bold, 0, null));
                Assert.True(frame.GetDocProxy().CheckDRMEnabled(1));
                Assert.True(commands.CheckInsertEnabled(plainPath));
            }
            finally
            {
                frame.Dispose();
                File.Delete(plainPath);
                File.Delete(drmPath);
            }
        }

        [Fact]
        public void UndoGivesACommittedCellEditBackAndRedoRepeatsIt()
        {
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclDocProxy doc = frame.GetDocProxy();
            try
            {
                frame.NewDocument(0);
                EditCell(doc, "old");
                EditCell(doc, "new");

                // the Undo and Redo commands run their actions as HclParamActor does
                Assert.True(Run(frame, 51421));
                Assert.Equal("old", doc.GetSelection(false));
                Assert.Equal(new[] { "Edit A1" }, frame.GetUIHelper().GetUndoRedoItems(false));

                Assert.True(Run(frame, 50984));
                Assert.Equal("new", doc.GetSelection(false));
                Assert.Empty(frame.GetUIHelper().GetUndoRedoItems(false));
            }
            finally
            {
                frame.Dispose();
            }
        }

        [Fact]
        public void EveryDialogTheCommandTableNamesIsADialogClassTheAppHolds()
        {
            HashSet<string> classes = AppCommands.AppTypeNames(typeof(HclCommand).Assembly);
            classes.UnionWith(AppCommands.AppTypeNames(typeof(Talretec.Office.Dlg.DlgFactory).Assembly));
            List<string> dialogs = AppCommands.DeclaredCommands("HCellViewer")
                .Select(c => (string)c.Attribute("dlg")).Where(d => d != null).ToList();

            Assert.Contains("PictureCompressDlg", dialogs);
            Assert.All(dialogs, d => Assert.Contains(d, classes));
        }
    }
}
