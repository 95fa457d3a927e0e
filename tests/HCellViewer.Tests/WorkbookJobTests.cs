/*
 * Drives whole viewer jobs on one frame. An HclFrameProxy opens or creates a workbook. Actions are
 * created by id through HclActionManager and run on their default parameter set. Any modal dialog
 * they open is answered by a timer through ModalForm.Answer. Results are read back through
 * HclDocProxy's selection and path, the UI helper's undo lists, values and check states, and the
 * native frame's print queue. Each test owns its frame and temp files and disposes or deletes them
 * in finally, so a failed assertion leaves neither behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BriraTor;
using Hcl;
using HclAppModule;
using Shared.Tests;
using Xunit;
using WinForms = System.Windows.Forms;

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
            // A GUID in the name keeps tests from sharing a file. The text is comma-separated
            // rows, so each test's cells follow from what it writes.
            string path = Path.Combine(Path.GetTempPath(), "WorkbookJobTests_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Types the text into the active cell through the formula bar's edit and commits it.</summary>
        private static void EditCell(HclDocProxy doc, string text)
        {
            doc.StartEdit(false, false, false);
            doc.ModifyEditText(text.Length, text.Length, text);
            // Committing the edit is what adds an undo item named for the cell, such as "Edit A1".
            // The tests below count on that.
            Assert.True(doc.EndEditMode(true));
        }

        /// <summary>Runs the command's action as HclParamActor does: its defaults, then Execute.</summary>
        private static bool Run(HclFrameProxy frame, int actionId, Action<TalretecParameterSet> fill = null)
        {
            // The set is created with the action's own set id, so its items are the ones this
            // action reads.
            using (TalretecAction action = HclActionManager.GetInstance().CreateAction(frame.GetMarker(), actionId))
            using (TalretecParameterSet set = new TalretecParameterSet(action.GetSetId()))
            {
                // Defaults are loaded first and fill runs after, so a test overrides only the
                // items it names. The action and the set are both disposed once Execute returns.
                action.GetDefault(set);
                fill?.Invoke(set);
                return action.Execute(set);
            }
        }

        /// <summary>The menu bar's search box as HclFrame runs it: action 34263, the text in item 16385.</summary>
        private static bool Search(HclFrameProxy frame, string text)
        {
            // The two integer items are filled the way the search box fills them before the text
            // is added. The result is Execute's: false when no cell matches, as the search tests
            // show.
            return Run(frame, 34263, set => { set.SetInt(16401, 5, 0); set.SetInt(16419, 5, 1); set.SetString(16385, text); });
        }

        /// <summary>
        /// Runs run while a timer answers the engine's dialog it opens: the texts its fields show go
        /// into shown, texts into its fields, then OK.
        /// </summary>
        private static bool Answer(Func<bool> run, List<string> shown, params string[] texts)
        {
            return ModalForm.Answer(run, form =>
            {
                // Fields are looked up as Field0, Field1 and so on until a name is missing, so the
                // loop covers however many fields the dialog has. Extra texts are ignored, and
                // fields beyond the given texts keep what they show.
                for (int i = 0; form.Controls.Find("Field" + i, true).Length > 0; i++)
                {
                    WinForms.Control field = form.Controls.Find("Field" + i, true)[0];
                    shown?.Add(field.Text);
                    if (i < texts.Length)
                        field.Text = texts[i];
                }
                // The dialog is always confirmed through its accept button and never cancelled.
                form.AcceptButton.PerformClick();
            });
        }

        private static unsafe List<HclEngine.PrintJob> PrintJobs(HclFrameProxy frame)
        {
            // The queue is read from the native frame behind the proxy. The unsafe context is
            // needed to pass that native frame on to HclNatives.Frame.
            return HclEngine.HclNatives.Frame(frame.GetNativeFrame()).PrintJobs;
        }

        [Fact]
        public void DrmRefusesAProtectedWorkbookAndKeepsTheFramesOwn()
        {
            string plainPath = TempFile("a,b\n1,2\n");
            // This file begins with a DRM marker, which is what makes the open below refuse it.
            // The first file is plain CSV.
            string drmPath = TempFile("DRM\0a,b\n");
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclCommand bold = HclCommand.Create("TestDrmBold");
            // The command gets an action id so CheckEnable has an action to judge after the
            // refused open.
            bold.ActionId = 50356;
            // The manager is built with no frame engine, and the checks below run on it that way.
            HclCommandManager commands = new HclCommandManager(null);
            try
            {
                Assert.True(frame.OpenDocument(plainPath, 1u, 0u, null));
                // HclFileManager opens into the current frame when it is empty or the path is an image type
                Assert.False(frame.OpenDocument(drmPath, 1u, 0u, null));
                // Inserting is refused for the protected path too.
                Assert.False(commands.CheckInsertEnabled(drmPath));

                // After the refusal, the frame still holds the plain workbook. Its path, its first
                // cell's text and its DRM permission are unchanged, and insertion from the plain
                // path is still allowed.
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
                // Two committed edits of A1 leave two undo steps.
                EditCell(doc, "old");
                EditCell(doc, "new");

                // the Undo and Redo commands run their actions as HclParamActor does
                Assert.True(Run(frame, 51421));
                // One undo puts back the first text and leaves the undone edit as the single redo
                // item.
                Assert.Equal("old", doc.GetSelection(false));
                Assert.Equal(new[] { "Edit A1" }, frame.GetUIHelper().GetUndoRedoItems(false));

                // Redo reapplies the second edit and empties the redo list.
                Assert.True(Run(frame, 50984));
                Assert.Equal("new", doc.GetSelection(false));
                Assert.Empty(frame.GetUIHelper().GetUndoRedoItems(false));

                // a new workbook in the same frame has nothing of the old one's to undo
                frame.NewDocument(0);
                Assert.Empty(frame.GetUIHelper().GetUndoRedoItems(true));
            }
            finally
            {
                frame.Dispose();
            }
        }

        [Fact]
        public void ActionsThatChangeNoCellLeaveANewWorkbookEmptyAndOnlyEditsAreUndoItems()
        {
            HclFrameProxy frame = new HclFrameProxy(null, null);
            try
            {
                // On an empty workbook, this action succeeds and the search finds nothing. Neither
                // changes a cell or adds an undo item.
                Assert.True(Run(frame, 50356));
                Assert.False(Search(frame, "x"));
                Assert.True(frame.GetDocProxy().CheckDocumentEmpty());
                Assert.Empty(frame.GetUIHelper().GetUndoRedoItems(true));

                // UndoListUpdater asks with true, RedoListUpdater with false
                EditCell(frame.GetDocProxy(), "x");
                Assert.Equal(new[] { "Edit A1" }, frame.GetUIHelper().GetUndoRedoItems(true));
                // The redo list stays empty because nothing has been undone.
                Assert.Empty(frame.GetUIHelper().GetUndoRedoItems(false));
            }
            finally
            {
                frame.Dispose();
            }
        }

        [Fact]
        public void TheSearchBoxFindReplaceAndGoToSelectTheCellAsked()
        {
            string path = TempFile("pear,apple\napple,plum\n");
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclDocProxy doc = frame.GetDocProxy();
            try
            {
                Assert.True(frame.OpenDocument(path, 1u, 0u, null));
                // from the cell after the selection, in row order, wrapping; no match keeps the selection
                Assert.True(Search(frame, "APPLE"));
                Assert.Equal("B1", doc.GetSelection(true));
                Assert.True(Search(frame, "apple"));
                Assert.Equal("A2", doc.GetSelection(true));
                Assert.True(Search(frame, "apple"));
                Assert.Equal("B1", doc.GetSelection(true));
                Assert.False(Search(frame, "fig"));
                Assert.Equal("B1", doc.GetSelection(true));

                // The first dialog action takes one text and selects the cell holding it: plum is
                // in B2.
                Assert.True(Answer(() => Run(frame, 50490), null, "plum"));
                Assert.Equal("B2", doc.GetSelection(true));
                // The next takes a find text and a replacement. A1's pear becomes fig, the
                // selection moves there, and the replacement is one undo item named for its cell.
                Assert.True(Answer(() => Run(frame, 50492), null, "pear", "fig"));
                Assert.Equal("fig", doc.GetSelection(false));
                Assert.Equal(new[] { "Replace A1" }, frame.GetUIHelper().GetUndoRedoItems(true));
                // The third takes a cell reference and selects it, although C7 is outside the
                // two-by-two used range.
                Assert.True(Answer(() => Run(frame, 50531), null, "C7"));
                Assert.Equal("C7", doc.GetSelection(true));
                // no row 0 and no name the workbook holds: refused, the selection stays
                Assert.False(Answer(() => Run(frame, 50531), null, "A0"));
                Assert.False(Answer(() => Run(frame, 50531), null, "zork"));
                Assert.Equal("C7", doc.GetSelection(true));
            }
            finally
            {
                frame.Dispose();
                File.Delete(path);
            }
        }

        [Fact]
        public void ZoomInOutAndTheSliderChangeTheZoomTheSliderReads()
        {
            HclFrameProxy frame = new HclFrameProxy(null, null);
            try
            {
                // One run of the first action raises the zoom from 100 to 110, and two runs of the
                // second lower it to 90, so each step is 10. The value is read from item 51242, as
                // the slider reads it.
                Assert.True(Run(frame, 51438));
                Assert.Equal(110f, frame.GetUIHelper().GetValue(51242).Value);
                Assert.True(Run(frame, 51436));
                Assert.True(Run(frame, 51436));
                Assert.Equal(90f, frame.GetUIHelper().GetValue(51242).Value);
                // StatusBarSliderActor: set 1081, item 16388 = 9, the value in item 16385
                Assert.True(Run(frame, 53716, set => { set.SetUInt(16388, 6, 9); set.SetUInt(16385, 9, 250); }));
                // The slider sets the zoom straight to the value given, not by steps.
                Assert.Equal(250f, frame.GetUIHelper().GetValue(51242).Value);
            }
            finally
            {
                frame.Dispose();
            }
        }

        [Fact]
        public void PrintQueuesTheUsedPagesAndDocumentInfoShowsTheWorkbooksFigures()
        {
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclDocProxy doc = frame.GetDocProxy();
            try
            {
                // On an empty workbook, printing is refused even with a printer given, and no job
                // is queued; the single job asserted below shows it.
                Assert.False(Answer(() => Run(frame, 50973), null, "Office Printer"));
                EditCell(doc, "a");
                // Going to K60 before the second edit stretches the used range to A1:K60, which
                // the page count below follows.
                doc.GotoDefinedName("K60");
                EditCell(doc, "b");

                // 60 rows and 11 columns on A4 within normal margins: 2 pages down, 2 across; the form shows only the printer
                List<string> shown = new List<string>();
                Assert.True(Answer(() => Run(frame, 50973), shown, "Office Printer"));
                Assert.Single(shown);
                HclEngine.PrintJob job = Assert.Single(PrintJobs(frame));
                Assert.Equal("Office Printer", job.PrinterName);
                Assert.Equal(4, job.Pages);

                shown.Clear();
                // The document info dialog is given no texts. Its fields show the full name and
                // then the workbook's figures, collected through shown.
                Assert.True(Answer(() => Run(frame, 50430), shown));
                Assert.Equal(new[] { doc.GetDocumentFullName(), "1", "2", "Yes" }, shown);
            }
            finally
            {
                frame.Dispose();
            }
        }

        [Fact]
        public void CopyPutsTheSelectedCellsOnTheClipboardAndSelectAllSheetsSelectsEachSheet()
        {
            string path = TempFile("a,b,c\n1,2,3\n");
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclDocProxy doc = frame.GetDocProxy();
            try
            {
                Assert.True(frame.OpenDocument(path, 1u, 0u, null));
                // GotoDefinedName accepts a range, so A1:B2 is selected before the copy.
                doc.GotoDefinedName("A1:B2");
                Assert.True(Run(frame, 50356));
                // Cells are tab-separated and each row ends in CRLF. Column c lies outside the
                // selection and is left out.
                Assert.Equal("a\tb\r\n1\t2\r\n", WinForms.Clipboard.GetText());

                doc.InsertSheets(1, 2, false);
                Assert.True(Run(frame, 51069));
                // After InsertSheets the workbook holds three sheets, and selecting all of them
                // reports 3.
                Assert.Equal(3, doc.GetSelectedSheets());
            }
            finally
            {
                frame.Dispose();
                File.Delete(path);
            }
        }

        [Fact]
        public void FreezePanesAndTheGridlineAndHeadingTogglesKeepTheSheetsViewState()
        {
            HclFrameProxy frame = new HclFrameProxy(null, null);
            HclDocProxy doc = frame.GetDocProxy();
            try
            {
                // Two different actions fix and then release the panes. IsWindowFixed shows each
                // state.
                Assert.True(Run(frame, 50517));
                Assert.True(doc.IsWindowFixed());
                Assert.True(Run(frame, 51416));
                Assert.False(doc.IsWindowFixed());

                // the updaters read the checked state: gridlines and headings start shown
                Assert.True(Run(frame, 51376));
                // One run hides the gridlines and clears their check, while the headings keep
                // theirs. The last run shows the gridlines again.
                Assert.False(frame.GetUIHelper().IsCheckedAction(51376));
                Assert.True(frame.GetUIHelper().IsCheckedAction(51384));
                Assert.True(Run(frame, 51384));
                Assert.False(frame.GetUIHelper().IsCheckedAction(51384));
                Assert.True(Run(frame, 51376));
                Assert.True(frame.GetUIHelper().IsCheckedAction(51376));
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
            // Dialog classes may live in the app or in the dialog factory's assembly, so names
            // from both are pooled before the check.
            classes.UnionWith(AppCommands.AppTypeNames(typeof(Talretec.Office.Dlg.DlgFactory).Assembly));
            List<string> dialogs = AppCommands.DeclaredCommands("HCellViewer")
                .Select(c => (string)c.Attribute("dlg")).Where(d => d != null).ToList();

            // Requiring one known name keeps the test from passing on an empty list, which
            // Assert.All would accept.
            Assert.Contains("PictureCompressDlg", dialogs);
            Assert.All(dialogs, d => Assert.Contains(d, classes));
        }
    }
}
