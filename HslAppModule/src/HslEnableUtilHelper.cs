/*
 * Declares HslEnableUtilHelper with only a public empty constructor and no state.
 */
namespace HslAppModule
{
    public class HslEnableUtilHelper
    {
        public HslEnableUtilHelper() { }
    }
}
