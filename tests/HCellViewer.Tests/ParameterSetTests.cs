/*
 * Checks the parameter-set plumbing the actors rely on. The typed setters store each value under
 * the item type its value kind maps to, ParameterSetExtension.ItemType rejects kinds that are not
 * value kinds, and NvPrUtil.GetCheck turns a set's integer item into a nullable check state.
 */
using System;
using BriraTor;
using Hcl;
using Hcl.Actor;
using HclAppModule;
using Xunit;

namespace HCellViewer.Tests
{
    /// <summary>
    /// Actors write their values into parameter sets by the app's item ids and value kinds, and
    /// read check items back from the engine's sets.
    /// </summary>
    public class ParameterSetTests
    {
        [Fact]
        public void ValueKindsBecomeTheItemTypesOfTheSet()
        {
            using (TalretecParameterSet set = new TalretecParameterSet(1))
            {
                set.SetUInt(ParameterId.Effect3DPresetType, ParameterType.UINT, 7u);
                set.SetFloat(ParameterId.Effect3DRotationX, ParameterType.FL, 12.5f);
                // A percentage kind is stored as a float item, so it shares the PIT_F item type
                // with FL.
                set.SetFloat(ParameterId.Effect3DFieldOfView, ParameterType.PCT, 0.4f);
                set.SetInt(ParameterId.Effect3DRotationY, ParameterType.INUM, -3);

                Assert.Equal(Def.PIT_UI4, set.GetItemType(ParameterId.Effect3DPresetType));
                Assert.Equal(7, set.GetUInt(ParameterId.Effect3DPresetType));
                Assert.Equal(Def.PIT_F, set.GetItemType(ParameterId.Effect3DRotationX));
                Assert.Equal(12.5f, set.GetFloat(ParameterId.Effect3DRotationX));
                Assert.Equal(Def.PIT_F, set.GetItemType(ParameterId.Effect3DFieldOfView));
                Assert.Equal(Def.PIT_I4, set.GetItemType(ParameterId.Effect3DRotationY));
                Assert.Equal(-3, set.GetInt(ParameterId.Effect3DRotationY));
            }
        }

        [Fact]
        public void OnlyValueKindsNameAnItemType()
        {
            // Fill is a kind with no item type, so asking for one throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => ParameterSetExtension.ItemType(ParameterType.Fill));
        }

        [Fact]
        public void CheckItemIsNullWhenTheSetLacksIt()
        {
            using (TalretecParameterSet set = new TalretecParameterSet(1))
            {
                set.SetInt(1, 1);
                set.SetInt(2, 0);

                // A nonzero item reads as checked and zero as unchecked.
                Assert.True(NvPrUtil.GetCheck(set, 1));
                Assert.False(NvPrUtil.GetCheck(set, 2));
                // A missing item and a null set both give null. That lets callers tell "not
                // present" apart from unchecked.
                Assert.Null(NvPrUtil.GetCheck(set, 3));
                Assert.Null(NvPrUtil.GetCheck(null, 1));
            }
        }
    }
}
