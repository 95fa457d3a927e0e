using BriraTor;
using Xunit;

namespace BrineVo.Tests
{
    /// <summary>
    /// Actors hand their values to the engine and read its results through parameter sets: typed
    /// items, strings, nested sets and arrays, copied with Clone and Merge.
    /// </summary>
    public class ParameterSetTests
    {
        [Fact]
        public void CloneCopiesEveryItemKindAndNestedCopiesStayApart()
        {
            using (var set = new TalretecParameterSet(521))
            using (var color = new TalretecParameterSet(7))
            using (var paths = new TalretecParameterArray(0))
            using (var copy = new TalretecParameterSet(1))
            {
                set.SetInt(1, Def.PIT_I4, -5);
                set.SetUInt(2, (int)TalretecParameterType.ParameterType_UInt, -1);
                set.SetFloat(3, Def.PIT_F, 1.5f);
                set.SetString(4, "name");
                color.SetInt(0, 2);
                set.SetItemSet(5, color);
                paths.SetString(0, "a.hwp");
                paths.SetString(2, "c.hwp");
                set.SetItemArray(6, paths);
                color.SetInt(0, 9); // the set keeps the copy it was given

                Assert.True(set.Clone(copy));
                Assert.Equal(521, copy.GetSetID());
                Assert.Equal(-5, copy.GetInt(1));
                Assert.Equal(-1, copy.GetUInt(2));
                Assert.Equal(1.5f, copy.GetFloat(3));
                Assert.Equal("name", copy.GetString(4));
                Assert.Equal(Def.PIT_SET, copy.GetItemType(5));
                using (TalretecParameterSet nested = copy.GetItemSet(5))
                    Assert.Equal(2, nested.GetInt(0));
                using (TalretecParameterArray array = copy.GetItemArray(6))
                {
                    Assert.Equal(3, array.GetCount());
                    Assert.Equal("c.hwp", array.GetString(2));
                    Assert.Null(array.GetString(1));
                }
                Assert.Null(copy.GetItemSet(4));
                Assert.Null(copy.GetString(99));
            }
        }

        [Fact]
        public void MergeOverwritesSameIdsAndRemoveAllStartsAnotherSet()
        {
            using (var target = new TalretecParameterSet(515))
            using (var source = new TalretecParameterSet(515))
            {
                target.SetInt(1, 1);
                target.SetInt(2, 2);
                source.SetInt(2, 20);
                source.SetString(3, "x");

                target.Merge(source);
                Assert.Equal(3, target.GetItemCount());
                Assert.Equal(1, target.GetInt(1));
                Assert.Equal(20, target.GetInt(2));

                target.RemoveItem(1);
                Assert.False(target.ItemExist(1));
                target.RemoveAll(521);
                Assert.Equal(0, target.GetItemCount());
                Assert.Equal(521, target.GetSetID());
            }
        }
    }
}
