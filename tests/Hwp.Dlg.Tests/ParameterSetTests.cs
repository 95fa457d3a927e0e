/*
 * Tests that Hwp.Dlg's parameter-set conversions keep their values. The remove-search-history
 * delegator's converter must bring an engine set through its dialog form and back intact.
 * PaperLayoutHelper must write and read page definitions in which a part set to -1 or
 * Int32.MaxValue is left out and reported as don't-care.
 */
using System;
using BriraTor;
using Hwp.Dlg;
using Xunit;

namespace Hwp.Dlg.Tests
{
    public class ParameterSetTests
    {
        [Fact]
        public void SearchHistoryRowsGoBackToTheEngineSet()
        {
            // the delegator's converter, as the dialog manager gets it
            Talretec.Office.Dlg.IParameterSetConverter converter = new RemoveSearchHistoryDlgDelegator().OnParameterSetConverter();
            // An engine set holding an array of two row sets; each row is disposed right after it
            // goes into the array, yet its values must still come back after the round trip.
            using (TalretecParameterSet engineSet = new TalretecParameterSet(40960))
            using (TalretecParameterArray list = new TalretecParameterArray(2))
            {
                for (int i = 0; i < 2; i++)
                {
                    using (TalretecParameterSet row = new TalretecParameterSet(40962))
                    {
                        row.SetString(40963, "word" + i);
                        // Each row's int is its own index, so the second row must read back 1.
                        row.SetInt(40964, 5, i);
                        list.SetItemSet(i, row);
                    }
                }
                engineSet.SetItemArray(40961, list);
                engineSet.SetInt(40966, 5, 3);

                // Dialog form and back: the set id, the row count, each row's values and the
                // top-level int must all survive.
                using (TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet))
                using (TalretecParameterSet back = converter.ToEngineSet(dlgSet))
                using (TalretecParameterArray rows = back.GetItemArray(40961))
                using (TalretecParameterSet second = rows.GetItemSet(1))
                {
                    Assert.Equal(40960, back.GetSetID());
                    Assert.Equal(2, rows.GetCount());
                    Assert.Equal("word1", second.GetString(40963));
                    Assert.Equal(1, second.GetInt(40964));
                    Assert.Equal(3, back.GetInt(40966));
                }
            }
        }

        [Fact]
        public void PaperLayoutLeavesDontCarePartsOut()
        {
            // landscape -1 and pagelen Int32.MaxValue mark orientation and length as don't-care.
            HWPPAPERINFO paper = new HWPPAPERINFO { landscape = -1, guttertype = 0, pagewid = 59528, pagelen = Int32.MaxValue,
                leftmargin = 8504, rightmargin = 8504, topmargin = 5668, bottommargin = 4252, headerlen = 4252, footerlen = 4252, gutterlen = 0 };

            using (TalretecParameterSet pageDef = new TalretecParameterSet((int)ESetIDs.Set_PageDef))
            {
                PaperLayoutHelper.ToPageDef(paper, pageDef);

                // Don't-care parts are left out of the page definition, yet FromPageDef returns
                // them as -1 and Int32.MaxValue, as the asserts below check.
                Assert.False(pageDef.ItemExist((int)ETwips.valueHeight));
                Assert.False(pageDef.ItemExist((int)ETwips.valueLandscape));
                HWPPAPERINFO back = PaperLayoutHelper.FromPageDef(pageDef);
                Assert.Equal(59528, back.pagewid);
                Assert.Equal(Int32.MaxValue, back.pagelen);
                Assert.Equal(-1, back.landscape);
                Assert.True(PaperLayoutHelper.IsDontcarePaperLayout(back, false));
            }
        }

        [Fact]
        public void OnlyASizeLayoutIsDontCareForMarginsOnlyWhenAsked()
        {
            // Only the left margin is don't-care; size and orientation hold real values.
            HWPPAPERINFO paper = new HWPPAPERINFO { landscape = 0, guttertype = 0, pagewid = 59528, pagelen = 84188,
                leftmargin = Int32.MaxValue, rightmargin = 8504, topmargin = 5668, bottommargin = 4252, headerlen = 4252, footerlen = 4252, gutterlen = 0 };

            // A don't-care margin alone makes the layout don't-care only when the second argument
            // is true.
            Assert.False(PaperLayoutHelper.IsDontcarePaperLayout(paper, false));
            Assert.True(PaperLayoutHelper.IsDontcarePaperLayout(paper, true));
        }
    }
}
