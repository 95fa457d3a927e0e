/*
 * A single entry point that runs commands by integer action ID with a parameter set.
 */
using BriraTor;

namespace Hsl.View
{
    public interface IHslPresenterThumbnailView
    {
        /// <summary>
        /// 명령 실행
        /// </summary>
        bool ExecuteAction(int actionID, TalretecParameterSet set);
    }
}
