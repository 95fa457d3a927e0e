using Hword.Util;
using Xunit;

namespace Hword.Tests
{
    public class UnitConverterTests
    {
        /// <summary>
        /// An inch is 1440 twips and 96 pixels, so a twip converts to a fifteenth of a pixel.
        /// </summary>
        [Fact]
        public void TwipsConvertToPixelsAtNinetySixAnInch()
        {
            Assert.Equal(96f, HwordUnitConverter.ConvertTwipToPixel(1440f), 3);
            Assert.Equal(1f, HwordUnitConverter.ConvertTwipToPixel(15f), 3);
        }
    }
}
