/*
 * Exposes BrineVo.DateTimeManager as HslDateTimeManager, adding only an empty constructor.
 */
using AlbeNia;
using BrineVo;

namespace HslAppModule
{
    public class HslDateTimeManager : BrineVo.DateTimeManager
    {
        public HslDateTimeManager() { }
    }
}
