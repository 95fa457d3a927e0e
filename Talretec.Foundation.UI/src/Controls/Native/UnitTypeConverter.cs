namespace Talretec.Controls.Native
{
    /// <summary>
    /// Converts between a value shown in a unit and the logical (engine) value. baseUnit is the
    /// number of logical units per inch (7200 for HWPUNIT); ratio is the factor the logical
    /// value carries on top (an unset 0 counts as 1). Units that are not lengths (percent,
    /// angle, time, plain numbers...) only take the ratio.
    /// </summary>
    public static class UnitTypeConverter
    {
        /// <summary>
        /// For example 1 mm with baseUnit 7200 and ratio 1 gives 7200 / 25.4 = 283.46.
        /// </summary>
        public static double ToLogical(double value, UnitType unit, double baseUnit, double ratio)
        {
            double perInch = UnitsPerInch(unit);
            double logical = (perInch > 0 && baseUnit > 0) ? value * baseUnit / perInch : value;
            return logical * RatioOf(ratio);
        }

        private static double ToUnit(double logical, UnitType unit, double baseUnit, double ratio)
        {
            double value = logical / RatioOf(ratio);
            double perInch = UnitsPerInch(unit);
            return (perInch > 0 && baseUnit > 0) ? value * perInch / baseUnit : value;
        }

        /// <summary>
        /// The logical value in the unit, rounded to precision decimals, as text.
        /// </summary>
        public static string ValueToString(double logical, UnitType unit, double baseUnit, int precision, double ratio)
        {
            double value = System.Math.Round(ToUnit(logical, unit, baseUnit, ratio), System.Math.Max(0, precision));
            return value.ToString("F" + System.Math.Max(0, precision));
        }

        private static double RatioOf(double ratio)
        {
            return ratio == 0 ? 1 : ratio;
        }

        private static double UnitsPerInch(UnitType unit)
        {
            switch (unit)
            {
                case UnitType.Inch: return 1;
                case UnitType.Centimeter: return 2.54;
                case UnitType.Milimeter: return 25.4;
                case UnitType.Point: return 72;
                case UnitType.Pica: return 6;
                case UnitType.Pixel: return 96;
                case UnitType.Twip: return 1440;
                default: return 0;
            }
        }
    }
}
