using System.Linq;
using System.Text.RegularExpressions;
using Hsl.Define;
using Xunit;

namespace MelvaNorViewer.Tests
{
    public class HslAnimationDefTests
    {
        /// <summary>
        /// An effect's numbered icon is named after its id, in every group, so looking an effect up
        /// by the id the engine gives finds the entry whose icon is shown.
        /// </summary>
        [Fact]
        public void EachEffectsIconNamesItsId()
        {
            var tables = new[] { HslAnimationDef.s_NoneGroupMappingTable, HslAnimationDef.s_ApperGroupMappingTable,
                HslAnimationDef.s_EmphasisGroupMappingTable, HslAnimationDef.s_FinishGroupMappingTable, HslAnimationDef.s_MovePathGroupMappingTable };

            foreach (HslAnimationDef.HslAnimationMappingTable entry in tables.SelectMany(t => t))
            {
                Match number = Regex.Match(entry.ImageFileName, @"_(\d+)\.");
                if (number.Success)
                {
                    Assert.Equal(number.Groups[1].Value + " " + entry.StringRes, entry.AnimationId + " " + entry.StringRes);
                }
            }
        }
    }
}
