/*
 * Pairs a tab kind with its position as public mutable fields set by the constructor.
 */
namespace Hsl.Controls
{
    public struct HslUserTab
    {
        public UserTabType Type;
        public double Position;

        public HslUserTab(UserTabType type, double position)
        {
            Type = type;
            Position = position;
        }
    }
}
