using Talretec.Office.Util;
using Xunit;

namespace Talretec.Office.Tests
{
    public class UnitConverterTests
    {
        /// <summary>
        /// The lengths the apps show and send: pen and shadow widths in points to EMU and back
        /// (Hcl, Hsl), paper sizes in the word unit (7200 per inch) as centimetres, and the slide
        /// view's render units to logical units rounded half away from zero (HslRenderConverter).
        /// </summary>
        [Fact]
        public void LengthsConvertBetweenPointsLogicalUnitsAndRenderUnits()
        {
            Assert.Equal(76200f, UnitConverter.PtToLogical(6f));
            Assert.Equal(0.75f, UnitConverter.LogicalToPt(9525f, Unit.Create(Emu.Length).Dpi));
            Assert.Equal(21.0, UnitConverter.LogicalToCm(59528f, 7200), 3);
            Assert.Equal(96f, UnitConverter.LogicalToRender(Emu.Length, Emu.Length));
            Assert.Equal(Emu.Length, UnitConverter.RenderToLogical(96f, Emu.Length));
            Assert.Equal(38, UnitConverter.RenderToLogical(0.5f, 7200));
            Assert.Equal(-38, UnitConverter.RenderToLogical(-0.5f, 7200));
        }
    }
}
