using Talretec.Controls.Native;

namespace Hwp.XControl
{
    /// <summary>
    /// Maps between the engine's integer unit codes and the widget UnitType.
    /// </summary>
    public class SpinUnitConverter
    {
        public static UnitType ToUnitType(int nativeUnitValue)
        {
            if (nativeUnitValue == Native.UNIT_NORMAL)
            {
                return UnitType.UNIT_NORMAL;
            }
            if (nativeUnitValue == Native.UNIT_POINT)
            {
                return UnitType.UNIT_POINT;
            }
            if (nativeUnitValue == Native.UNIT_MILI)
            {
                return UnitType.UNIT_MILI;
            }
            if (nativeUnitValue == Native.UNIT_CENTI)
            {
                return UnitType.UNIT_CENTI;
            }
            if (nativeUnitValue == Native.UNIT_INCH)
            {
                return UnitType.UNIT_INCH;
            }
            if (nativeUnitValue == Native.UNIT_PICA)
            {
                return UnitType.UNIT_PICA;
            }
            if (nativeUnitValue == Native.UNIT_PIXEL)
            {
                return UnitType.UNIT_PIXEL;
            }
            if (nativeUnitValue == Native.UNIT_GEUP)
            {
                return UnitType.UNIT_GEUP;
            }
            if (nativeUnitValue == Native.UNIT_PERCENT)
            {
                return UnitType.UNIT_PERCENT;
            }
            if (nativeUnitValue == Native.UNIT_SECOND)
            {
                return UnitType.UNIT_SECOND;
            }
            if (nativeUnitValue == Native.UNIT_CHARACTER)
            {
                return UnitType.UNIT_CHARACTER;
            }
            // Unknown codes fall back to the normal unit rather than throwing.
            return UnitType.UNIT_NORMAL;
        }

        public static int ToNativeUnitType(UnitType type)
        {
            if (type == UnitType.UNIT_NORMAL)
            {
                return Native.UNIT_NORMAL;
            }
            if (type == UnitType.UNIT_POINT)
            {
                return Native.UNIT_POINT;
            }
            if (type == UnitType.UNIT_MILI)
            {
                return Native.UNIT_MILI;
            }
            if (type == UnitType.UNIT_CENTI)
            {
                return Native.UNIT_CENTI;
            }
            if (type == UnitType.UNIT_INCH)
            {
                return Native.UNIT_INCH;
            }
            if (type == UnitType.UNIT_PICA)
            {
                return Native.UNIT_PICA;
            }
            if (type == UnitType.UNIT_PIXEL)
            {
                return Native.UNIT_PIXEL;
            }
            if (type == UnitType.UNIT_GEUP)
            {
                return Native.UNIT_GEUP;
            }
            if (type == UnitType.UNIT_PERCENT)
            {
                return Native.UNIT_PERCENT;
            }
            if (type == UnitType.UNIT_SECOND)
            {
                return Native.UNIT_SECOND;
            }
            if (type == UnitType.UNIT_CHARACTER)
            {
                return Native.UNIT_CHARACTER;
            }
            // Unmapped types also fall back to the normal unit, so a round trip is lossy for them.
            return Native.UNIT_NORMAL;
        }
    }
}
