/*
 * These tests run the feature-size tool on a small tab-separated package that is written to a
 * temporary file for each test instance, and they capture what the tool prints. The package ties
 * each feature to components and each component to sized files, and a feature's figure is the sum
 * of its files' whole kilobytes. One test invokes the assembly's entry point and checks both the
 * printed sizes and the FeatureSize_ rows added to the Property table. The other checks that a
 * second SizeMerge returns false, prints an exception and leaves the file unchanged.
 */
using System;
using System.IO;
using Xunit;

namespace FeatureSize.Tests
{
    public class FeatureSizeTests : IDisposable
    {
        // Main: 500 B (under 1 KB, counts 1) + 3000 B (2) = 3; Extras: 1024 B (1) + 5120 B (5) = 6.
        private const string Package =
            "[Feature]\n*Feature\tFeature_Parent\tTitle\nMain\t\tMain Feature\nExtras\tMain\tExtras\n\n" +
            "[FeatureComponents]\n*Feature_\t*Component_\nMain\tC1\nExtras\tC2\nExtras\tC3\n\n" +
            "[File]\n*File\tComponent_\tFileName\tFileSize\nf1\tC1\ta.txt\t500\nf2\tC1\tb.dll\t3000\nf3\tC2\tc.dll\t1024\nf4\tC3\td.dll\t5120\n\n" +
            "[Property]\n*Property\tValue\nProductName\tTest\n";

        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor then overwrites with the
        /// package.
        /// </summary>
        private readonly string path = Path.GetTempFileName();

        public FeatureSizeTests()
        {
            File.WriteAllText(path, Package);
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        private string Capture(Action action)
        {
            // Console.Out is swapped for a StringWriter, and the finally block restores it even
            // when the action throws.
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }

        [Fact]
        public void Main_PrintsFeatureSizesInKbAndStoresThemAsProperties()
        {
            // Main is called with the package path as its only argument, as a command line would
            // give it.
            string output = Capture(() => typeof(FeatureSizeClass).Assembly.EntryPoint.Invoke(null, new object[] { new[] { path } }));

            Assert.Equal("Main Size is 3" + Environment.NewLine + "Extras Size is 6" + Environment.NewLine, output);
            string package = File.ReadAllText(path);
            // The newlines on both sides make the check match a whole row of the Property table.
            Assert.Contains("\nFeatureSize_Main\t3\n", package);
            Assert.Contains("\nFeatureSize_Extras\t6\n", package);
        }

        [Fact]
        public void SizeMerge_SecondRunFailsOnExistingProperty()
        {
            Assert.True(new FeatureSizeClass().SizeMerge(path));
            string afterFirst = File.ReadAllText(path);

            bool result = true;
            string output = Capture(() => result = new FeatureSizeClass().SizeMerge(path));

            Assert.False(result);
            Assert.Contains("Exception! : ", output);
            // The failed second run must not have touched the file written by the first.
            Assert.Equal(afterFirst, File.ReadAllText(path));
        }
    }
}
