/*
 * Holds one tick count together with a text tag and a nesting depth, all set by the constructor.
 */
namespace Hwp
{
    class TimeStampItem
    {
        public long ticks;
        public string tag;
        public int depth;

        public TimeStampItem(long ticks, string tag, int depth)
        {
            this.ticks = ticks;
            this.tag = tag;
            this.depth = depth;
        }
    }
}
