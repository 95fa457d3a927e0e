/*
 * Checks how HclCommandParser, built by the shared CommandLine.Parse helper from an argument
 * array, sets its Excel-mode flag and its source paths. Each test parses fresh arguments, so no
 * state carries between them.
 */
using Hcl;
using Shared.Tests;
using Xunit;

namespace HCellViewer.Tests
{
    public class HclCommandParserTests
    {
        private static HclCommandParser Parse(params string[] args)
        {
            return CommandLine.Parse<HclCommandParser>(args);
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
            // Only the exact spelling -Xl sets the flag. An empty argument is passed over, so a
            // switch that follows one is still read.
            Assert.False(Parse("-xl", "a.cell").IsXlMode);
            Assert.False(Parse("", "a.cell").IsXlMode);
            Assert.True(Parse("", "-Xl").IsXlMode);
        }

        [Fact]
        public void SourcePathsHoldOnlyTheFilesBesideOptions()
        {
            // The option between the two files is kept out of SourcePaths, and the files stay in
            // the order given.
            HclCommandParser parser = Parse("a.cell", "/o_st:pdf", "b.cell");

            Assert.Equal(new[] { "a.cell", "b.cell" }, parser.SourcePaths);
        }
    }
}
