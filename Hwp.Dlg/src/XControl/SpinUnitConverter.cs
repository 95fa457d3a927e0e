/*
 * Translates unit codes in both directions with two static methods that test each value in turn
 * and return on the first match. In SpinHelper and SpinComboHelper, SpinInit maps the engine code
 * through ToUnitType, and GetUnit answers with ToNativeUnitType of the widget's current unit. Both
 * methods list the same eleven pairs, so any of those values comes back unchanged after a round
 * trip.
 */
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hwp.XControl
{
    /// <summary>
    /// Maps between the engine's integer unit codes and the widget UnitType.
    /// </summary>
    public class SpinUnitConverter
    {
        /// <summary>
        /// The checks run in order, so if two Native constants held the same value, the earlier
        /// branch would win.
        /// </summary>
        public static UnitType ToUnitType(int nativeUnitValue)
        {
            if (nativeUnitValue == Native.UNIT_NORMAL)
            {
                return UnitType.None;
            }
            if (nativeUnitValue == Native.UNIT_POINT)
            {
                return UnitType.Point;
            }
            if (nativeUnitValue == Native.UNIT_MILI)
            {
                return UnitType.Milimeter;
            }
            if (nativeUnitValue == Native.UNIT_CENTI)
            {
                return UnitType.Centimeter;
            }
            if (nativeUnitValue == Native.UNIT_INCH)
            {
                return UnitType.Inch;
            }
            if (nativeUnitValue == Native.UNIT_PICA)
            {
                return UnitType.Pica;
            }
            if (nativeUnitValue == Native.UNIT_PIXEL)
            {
                return UnitType.Pixel;
            }
            if (nativeUnitValue == Native.UNIT_GEUP)
            {
                return UnitType.Geup;
            }
            // Choosing Percentage makes the spin helpers scale ranges and positions by
            // 10^-precision. For example, 5000 at precision 2 becomes 50.0.
            if (nativeUnitValue == Native.UNIT_PERCENT)
            {
                return UnitType.Percentage;
            }
            if (nativeUnitValue == Native.UNIT_SECOND)
            {
                return UnitType.Second;
            }
            // Choosing Character makes SetPos and GetPos scale values by Ratio over
            // CHARACTER_CONST whenever Ratio is nonzero.
            if (nativeUnitValue == Native.UNIT_CHARACTER)
            {
                return UnitType.Character;
            }
            // Unknown codes fall back to the normal unit rather than throwing.
            return UnitType.None;
        }

        /// <summary>
        /// Angle has no branch here. A degree spin, whose unit SpinInit never replaces, therefore
        /// reports UNIT_NORMAL through the final fallback.
        /// </summary>
        public static int ToNativeUnitType(UnitType type)
        {
            if (type == UnitType.None)
            {
                return Native.UNIT_NORMAL;
            }
            if (type == UnitType.Point)
            {
                return Native.UNIT_POINT;
            }
            if (type == UnitType.Milimeter)
            {
                return Native.UNIT_MILI;
            }
            if (type == UnitType.Centimeter)
            {
                return Native.UNIT_CENTI;
            }
            if (type == UnitType.Inch)
            {
                return Native.UNIT_INCH;
            }
            if (type == UnitType.Pica)
            {
                return Native.UNIT_PICA;
            }
            if (type == UnitType.Pixel)
            {
                return Native.UNIT_PIXEL;
            }
            if (type == UnitType.Geup)
            {
                return Native.UNIT_GEUP;
            }
            if (type == UnitType.Percentage)
            {
                return Native.UNIT_PERCENT;
            }
            if (type == UnitType.Second)
            {
                return Native.UNIT_SECOND;
            }
            if (type == UnitType.Character)
            {
                return Native.UNIT_CHARACTER;
            }
            // Unmapped types also fall back to the normal unit, so a round trip is lossy for them.
            return Native.UNIT_NORMAL;
        }
    }
}
