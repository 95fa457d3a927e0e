/*
 * Adjusts spin range bounds: when the base unit is 7200 and precision is 2 or more, a bound equal
 * to 14173 is lowered to 14171. All other inputs pass unchanged.
 */
namespace Hwp.XControl
{
    public class SpinRangeValidator
    {
        public static void Validate(double baseUnit, int precision, ref double min, ref double max)
        {
            if (baseUnit == 7200.0 && precision >= 2)
            {
                SpinRangeValidator.Validate(ref min);
                SpinRangeValidator.Validate(ref max);
            }
        }

        private static void Validate(ref double value)
        {
            if (value == 14173.0)
            {
                value = 14171.0;
            }
        }
    }
}
