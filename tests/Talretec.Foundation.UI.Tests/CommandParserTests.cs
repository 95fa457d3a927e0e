/*
 * Checks how CommandParser turns an argument array into a shell command, source paths, printer
 * fields and flags. Each test builds a fresh parser through Parse and then asserts on the
 * properties it exposes. The cases cover bare paths, no arguments, positional print-to slots,
 * named options after an "o_" prefix, unknown switches, switch order and a command that takes no
 * bare arguments.
 */
using Talretec.Static;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>The command line the apps hand to CommandParser in Main and from a second instance.</summary>
    public class CommandParserTests
    {
        /// <summary>
        /// A new parser per call keeps tests from sharing state; ExecuteParsing has to run before
        /// any parsed property is read.
        /// </summary>
        static CommandParser Parse(params string[] args)
        {
            CommandParser parser = new CommandParser();
            parser.ExecuteParsing(args);
            return parser;
        }

        [Fact]
        public void BareArgumentsOpenEveryFile()
        {
            // The empty string in the middle is skipped: SourcePaths holds only the two paths, and
            // SourcePath is the first of them.
            CommandParser parser = Parse(@"C:\a.hcl", "", @"C:\b.hcl");

            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            Assert.Equal(@"C:\a.hcl", parser.SourcePath);
            Assert.Equal(new[] { @"C:\a.hcl", @"C:\b.hcl" }, parser.SourcePaths);
            Assert.True(parser.ShowLogo);
            Assert.True(parser.IsSingleProcessType());
        }

        [Fact]
        public void NoArgumentsStartANewFile()
        {
            CommandParser parser = Parse();

            Assert.Equal(CommandParser.ShellCommandType.FileNew, parser.ShellCommand);
            Assert.Equal(string.Empty, parser.SourcePath);
        }

        [Fact]
        public void PrintToMapsFourPositionsAndDropsTheRest()
        {
            // After /pt the next four arguments fill file, printer, driver and port in that order;
            // a fifth has no slot and is not kept as a source path.
            CommandParser parser = Parse("/pt", "doc.hcl", "Printer", "Driver", "Port", "extra.hcl");

            Assert.Equal(CommandParser.ShellCommandType.FilePrintTo, parser.ShellCommand);
            Assert.Equal("doc.hcl", parser.SourcePath);
            Assert.DoesNotContain("extra.hcl", parser.SourcePaths);
            Assert.Equal("Printer", parser.PrinterName);
            Assert.Equal("Driver", parser.PrinterDriver);
            Assert.Equal("Port", parser.PrinterPort);
            // Print-to turns the logo off and, unlike a plain open, is not a single-process
            // command.
            Assert.False(parser.ShowLogo);
            Assert.False(parser.IsSingleProcessType());
        }

        [Fact]
        public void SlotsMarkedNoneAreIgnored()
        {
            // FilePrint reads only the file; the printer name in slot 2 is not taken.
            CommandParser parser = Parse("-P", "doc.hcl", "Printer");

            Assert.Equal(CommandParser.ShellCommandType.FilePrint, parser.ShellCommand);
            Assert.Equal("doc.hcl", parser.SourcePath);
            // An unused printer slot reads as an empty string, not null.
            Assert.Equal(string.Empty, parser.PrinterName);
        }

        [Fact]
        public void OptionsAfterOPrefixAreMatchedByName()
        {
            // Both "/" and "-" prefixes are accepted. The value is split at the first colon only,
            // so "/o_p:C:\in.hcl" keeps its drive letter: name "p", value "C:\in.hcl".
            CommandParser parser = Parse("/pdf", @"/o_p:C:\in.hcl", @"-o_o:C:\out.pdf", "/o_pn:Printer", "/o_mpc:3");

            Assert.Equal(CommandParser.ShellCommandType.PrintPdfEx, parser.ShellCommand);
            Assert.True(parser.OleAction);
            Assert.Equal(@"C:\in.hcl", parser.SourcePath);
            Assert.Equal(@"C:\out.pdf", parser.OutputPath);
            Assert.Equal("Printer", parser.PrinterName);
            // The page count stays a string; "3" is not converted to a number.
            Assert.Equal("3", parser.MaximumPageCount);
        }

        [Fact]
        public void UnknownSwitchesChangeNothing()
        {
            // An unknown switch, an unknown "o_" name and a bare "/o_" with no name leave the
            // defaults: FileOpen with the logo on. SourcePaths is empty rather than null.
            CommandParser parser = Parse("/zz", "/o_zz:x", "/o_");

            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            Assert.True(parser.ShowLogo);
            Assert.False(parser.OleAction);
            Assert.Equal(string.Empty, parser.SourcePath);
            Assert.Empty(parser.SourcePaths);
        }

        [Fact]
        public void EmbeddingDoesNotOverrideAutomation()
        {
            // Automation comes first here, and the Embedding that follows does not replace it.
            CommandParser parser = Parse("/Automation", "/Embedding");

            Assert.Equal(CommandParser.ShellCommandType.appAutomated, parser.ShellCommand);
            Assert.True(parser.OleAction);
            Assert.False(parser.IsSingleProcessType());
        }

        [Fact]
        public void CommandsPastTheTableTakeNoFiles()
        {
            // AI has no row in the positional table; its bare arguments are dropped.
            CommandParser parser = Parse("/ai", "doc.hcl");

            Assert.Equal(CommandParser.ShellCommandType.AI, parser.ShellCommand);
            Assert.Equal(string.Empty, parser.SourcePath);
            Assert.True(parser.IsSingleProcessType());
        }
    }
}
