using BriraTor;
using Talretec.Office.Dlg;
using Xunit;

namespace Talretec.Office.Tests
{
    /// <summary>
    /// A dialog actor turns the engine's set into the dialog's before showing it and the
    /// dialog's set back into the engine's after OK (HwordActor, HslActor, HwpDlgActor).
    /// </summary>
    public class ParameterSetConverterTests
    {
        const int FindSetId = 53800;

        /// <summary>
        /// The find dialog's table (FindDlgActor): the dialog starts from the engine's values
        /// under the dialog's ids, and its values reach the engine under the engine's ids; a box
        /// the user left empty is not sent. The engine set stands alone: the actor disposes the
        /// dialog and its set before the action runs.
        /// </summary>
        [Fact]
        public void FindDialogValuesReachTheEngineUnderItsIds()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, FindSetId);
            converter.Add(0, Def.PIT_BSTR, 512, Def.PIT_BSTR, false, ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            converter.Add(1, Def.PIT_BSTR, 520, Def.PIT_BSTR, false, ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            converter.Add(4, Def.PIT_UI4, 513, Def.PIT_UI4, false, ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            converter.Add(7, Def.PIT_SET, 516, Def.PIT_SET, false, ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            converter.Add(14, Def.PIT_I4, 524, Def.PIT_I4, false, ParameterSetConverter.ConvertDir.DlgSetToEngineSet);

            TalretecParameterSet engineSet;
            using (TalretecParameterSet fromEngine = new TalretecParameterSet(FindSetId))
            {
                fromEngine.SetString(512, "engine's text");
                using (TalretecParameterSet dlgSet = converter.ToDlgSet(fromEngine))
                {
                    Assert.Equal(0, dlgSet.GetSetID());
                    Assert.Equal(1, dlgSet.GetItemCount());
                    Assert.Equal("engine's text", dlgSet.GetString(0));

                    dlgSet.SetString(0, "needle");
                    dlgSet.SetUInt(4, Def.PIT_UI4, unchecked((int)0x80000001));
                    using (TalretecParameterSet charShape = new TalretecParameterSet(7))
                    {
                        charShape.SetInt(1, 3);
                        dlgSet.SetItemSet(7, charShape);
                    }
                    dlgSet.SetInt(14, Def.PIT_I4, 2);

                    engineSet = converter.ToEngineSet(dlgSet);
                }
            }

            using (engineSet)
            {
                Assert.Equal(FindSetId, engineSet.GetSetID());
                Assert.Equal(4, engineSet.GetItemCount());
                Assert.Equal("needle", engineSet.GetString(512));
                Assert.False(engineSet.ItemExist(520));
                Assert.Equal(Def.PIT_UI4, engineSet.GetItemType(513));
                Assert.Equal(unchecked((int)0x80000001), engineSet.GetUInt(513));
                Assert.Equal(2, engineSet.GetInt(524));
                using (TalretecParameterSet charShape = engineSet.GetItemSet(516))
                    Assert.Equal(3, charShape.GetInt(1));
            }
        }

        /// <summary>
        /// An entry copies only in its direction: Both each way, ToDlg into the dialog's set,
        /// ToEngine (the spelling HslActor's password dialog uses) into the engine's.
        /// </summary>
        [Fact]
        public void EachEntryCopiesOnlyInItsDirection()
        {
            ParameterSetConverter converter = new ParameterSetConverter(10, 20);
            converter.Add(1, Def.PIT_I4, 101, Def.PIT_I4, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(2, Def.PIT_BSTR, 102, Def.PIT_BSTR, false, ParameterSetConverter.ConvertDir.ToDlg);
            converter.Add(3, Def.PIT_BSTR, 103, Def.PIT_BSTR, false, ParameterSetConverter.ConvertDir.ToEngine);

            using (TalretecParameterSet engineSet = new TalretecParameterSet(20))
            {
                engineSet.SetInt(101, 7);
                engineSet.SetString(102, "shown");
                engineSet.SetString(103, "engine only");

                using (TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet))
                {
                    Assert.Equal(10, dlgSet.GetSetID());
                    Assert.Equal(7, dlgSet.GetInt(1));
                    Assert.Equal("shown", dlgSet.GetString(2));
                    Assert.False(dlgSet.ItemExist(3));

                    dlgSet.SetInt(1, 8);
                    dlgSet.SetString(3, "typed");
                    using (TalretecParameterSet back = converter.ToEngineSet(dlgSet))
                    {
                        Assert.Equal(20, back.GetSetID());
                        Assert.Equal(2, back.GetItemCount());
                        Assert.Equal(8, back.GetInt(101));
                        Assert.Equal("typed", back.GetString(103));
                    }
                }
            }
        }
    }
}
