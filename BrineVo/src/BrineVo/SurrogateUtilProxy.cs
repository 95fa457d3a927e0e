/*
 * Holds one shared, writable ushort field, key32Filler, initialized to 32.
 */
namespace BrineVo
{
    public class SurrogateUtilProxy
    {
        public static ushort key32Filler = 32;
    }
}
