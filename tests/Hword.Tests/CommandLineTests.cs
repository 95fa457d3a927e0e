using Shared.Tests;
using Talretec.Static;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The viewer's Main parses its arguments with the shared parser; InitApp starts the engine
    /// for OLE embedding on the Embedding switch, and ProcessShellCommand opens the files named.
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
        public void TheEmbeddingSwitchStartsAnOleServerInItsOwnProcess()
        {
            CommandParser parser = CommandLine.Parse<CommandParser>("-Embedding");

            Assert.Equal(CommandParser.ShellCommandType.appEmbedded, parser.ShellCommand);
            Assert.False(parser.IsSingleProcessType());
            Assert.False(parser.ShowLogo);
        }
    }
}
