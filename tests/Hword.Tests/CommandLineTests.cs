using Shared.Tests;
using Talretec.Static;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The viewer's Main parses its arguments with the shared parser; ProcessShellCommand opens the
    /// files named and has no case for the Embedding switch, so such a start ends after InitApp.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void FilesNamedOnTheCommandLineAreOpenedEachInTurn()
        {
            CommandParser parser = CommandLine.Parse<CommandParser>("a.docx", "b.txt");

            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            Assert.Equal(new[] { "a.docx", "b.txt" }, parser.SourcePaths);
            Assert.True(parser.IsSingleProcessType());
        }

        [Fact]
        public void TheEmbeddingSwitchIsAnEmbeddedStartOutsideTheSingleProcess()
        {
            CommandParser parser = CommandLine.Parse<CommandParser>("-Embedding");

            Assert.Equal(CommandParser.ShellCommandType.appEmbedded, parser.ShellCommand);
            Assert.False(parser.IsSingleProcessType());
            Assert.False(parser.ShowLogo);
        }
    }
}
