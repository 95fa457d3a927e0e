using Hcl;
using Xunit;

namespace HCellViewer.Tests
{
    public class HclCommandParserTests
    {
        private static HclCommandParser Parse(params string[] args)
        {
            HclCommandParser parser = new HclCommandParser();
            parser.ExecuteParsing(args);
            return parser;
        }

        [Fact]
        public void ExcelModeSwitchIsReadBeforeTheFiles()
        {
            HclCommandParser parser = Parse("-Xl", "a.cell");

            Assert.True(parser.IsXlMode);
            Assert.Equal("a.cell", parser.SourcePath);
        }

        [Fact]
        public void ExcelModeSwitchIsCaseSensitiveAndEmptyArgumentsAreSkipped()
        {
            Assert.False(Parse("-xl", "a.cell").IsXlMode);
            Assert.False(Parse("", "a.cell").IsXlMode);
            Assert.True(Parse("", "-Xl").IsXlMode);
        }
    }
}
