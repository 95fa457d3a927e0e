/*
 * Runs HslCommandParser over sample argument lists through the shared CommandLine helper and
 * checks the shell command, paths and options it leaves set. Each case parses into a fresh parser,
 * so nothing carries over. The switch picks the command, and the other arguments fill the source
 * paths, printer, and print or export options in the way that command reads them.
 */
using Hsl;
using Hsl.Define;
using Shared.Tests;
using Xunit;

namespace MelvaNorViewer.Tests
{
    public class HslCommandParserTests
    {
        [Fact]
        public void BareFilesOpenEachOfThem()
        {
            HslCommandParser parser = CommandLine.Parse<HslCommandParser>("a.show", "b.pptx");

            // With no switch the command is FileOpen, and every bare argument lands in
            // HslSourcePaths in the order given.
            Assert.Equal(HslDef.HslShellCommandType.FileOpen, (HslDef.HslShellCommandType)parser.HslShellCommand);
            Assert.Equal(new[] { "a.show", "b.pptx" }, parser.HslSourcePaths.ToArray());
        }

        [Fact]
        public void SwitchesMapOntoTheCommandsTheAppRuns()
        {
            Assert.Equal(HslDef.HslShellCommandType.ViewerShow, (HslDef.HslShellCommandType)CommandLine.Parse<HslCommandParser>("/slideshow", "a.show").HslShellCommand);
            Assert.Equal(HslDef.HslShellCommandType.ViewerExit, (HslDef.HslShellCommandType)CommandLine.Parse<HslCommandParser>("/x").HslShellCommand);
            // Dash switches are recognised alongside slash ones, as '-to' shows.
            Assert.Equal(HslDef.HslShellCommandType.ViewerBeginShow, (HslDef.HslShellCommandType)CommandLine.Parse<HslCommandParser>("-to", "a.show").HslShellCommand);
            Assert.Equal(HslDef.HslShellCommandType.ViewerPrint, (HslDef.HslShellCommandType)CommandLine.Parse<HslCommandParser>("/p", "a.show").HslShellCommand);
            Assert.Equal(HslDef.HslShellCommandType.DocExportPdfWithOption, (HslDef.HslShellCommandType)CommandLine.Parse<HslCommandParser>("/doc2pdf").HslShellCommand);
        }

        [Fact]
        public void ShowAndPrintTakeTheFileAsSourcePath()
        {
            HslCommandParser show = CommandLine.Parse<HslCommandParser>("/slideshow", "a.show");
            Assert.Equal("a.show", show.HslSourcePath);
            // Under /slideshow the file goes into the single HslSourcePath and the open list stays
            // empty.
            Assert.Empty(show.HslSourcePaths);

            HslCommandParser print = CommandLine.Parse<HslCommandParser>("/pt", "a.show", "Printer 1");
            Assert.Equal("a.show", print.HslSourcePath);
            // For /pt the argument after the file becomes the printer name, space included,
            // because it arrives as one argument.
            Assert.Equal("Printer 1", print.HslPrinterName);
        }

        [Fact]
        public void PrintOptionsAreReadOnlyAfterAPrintSwitch()
        {
            HslCommandParser print = CommandLine.Parse<HslCommandParser>("/p", "-pn+6", "-c2", "a.show");
            Assert.Equal(HslCommandParser.PrintType.HandoutNote, print.PrintOption);
            // '-pn+6' yields HandoutNote with PrintPageCount 5, and '-c2' yields Gray.
            Assert.Equal(5, print.PrintPageCount);
            Assert.Equal(HslCommandParser.PrintColorType.Gray, print.ColorType);

            HslCommandParser open = CommandLine.Parse<HslCommandParser>("-pn+6", "a.show");
            // Without a print switch the same '-pn+6' is ignored, and the defaults Slide and 1
            // remain.
            Assert.Equal(HslCommandParser.PrintType.Slide, open.PrintOption);
            Assert.Equal(1, open.PrintPageCount);
        }

        [Fact]
        public void ExportOptionsFillSourceDestinationAndImageSize()
        {
            HslCommandParser parser = CommandLine.Parse<HslCommandParser>("/doc2image", "-s=in.show", "-d=out", "-t=png", "-w=640", "-h=x", "-split");

            Assert.Equal("in.show", parser.HslSourcePath);
            Assert.Equal("out", parser.DestPath);
            Assert.Equal("png", parser.ImageType);
            Assert.Equal(640, parser.ImageWidth);
            // '-h=x' has no number after '=', so ImageHeight stays 0 and parsing does not fail.
            Assert.Equal(0, parser.ImageHeight);
            Assert.True(parser.IsSplit);
        }

        [Fact]
        public void ShortDashSwitchesOfAnExportAreSkipped()
        {
            // '-' and '-w' carry no '=value', so they are passed over and the following '-d=out'
            // is still read.
            HslCommandParser parser = CommandLine.Parse<HslCommandParser>("/doc2image", "-s=in.show", "-", "-w", "-d=out");

            Assert.Equal("in.show", parser.HslSourcePath);
            Assert.Equal("out", parser.DestPath);
            Assert.Equal(0, parser.ImageWidth);
        }

        [Fact]
        public void JsonExportTakesDocIdAndDestination()
        {
            // '-docid' takes the next argument as DocID, the next two plain arguments become
            // source and destination, and '-db' sets IsDB.
            HslCommandParser parser = CommandLine.Parse<HslCommandParser>("/doc2json", "-docid", "42", "in.show", "out.json", "-db");

            Assert.Equal("42", parser.DocID);
            Assert.Equal("in.show", parser.HslSourcePath);
            Assert.Equal("out.json", parser.DestPath);
            Assert.True(parser.IsDB);
        }

        [Fact]
        public void RegisterWithExitStopsAfterRegistering()
        {
            HslCommandParser parser = CommandLine.Parse<HslCommandParser>("/regserver", "-exit");

            Assert.Equal(HslDef.HslShellCommandType.ViewerRegisterButTestApp, (HslDef.HslShellCommandType)parser.HslShellCommand);
            Assert.True(parser.IsExit);
        }
    }
}
