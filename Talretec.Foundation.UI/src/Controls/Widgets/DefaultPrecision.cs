namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The number of decimals a Spin shows for a unit; shape sizes get one more.
    /// </summary>
    public static class DefaultPrecision
    {
        public static int GetDefaultPrecision(UnitType unit, bool isShapePrecision)
        {
            int precision;
            switch (unit)
            {
                case UnitType.Centimeter:
                case UnitType.Inch:
                    precision = 2;
                    break;
                case UnitType.Milimeter:
                case UnitType.Pica:
                case UnitType.Point:
                case UnitType.Character:
                case UnitType.Line:
                    precision = 1;
                    break;
                default:
                    return 0;
            }
            return isShapePrecision ? precision + 1 : precision;
        }
    }
}
