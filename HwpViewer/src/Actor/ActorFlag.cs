/*
 * Bit flags for actor behaviour, each a distinct power of two.
 */
namespace Hwp.Actor
{
    class ActorFlag
    {
        public const int ProhibitSetFocus = 0x00000001;
        public const int UpdateView = 0x00000002;
    }
}
