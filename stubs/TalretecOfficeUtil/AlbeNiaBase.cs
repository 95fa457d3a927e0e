// Stand-in for the error and mode state of the office utility engine (TalretecOfficeUtil) behind
// AlbeNia.BaseUtil: the engine's last error (0: none) and its editing mode (0: normal).
namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        public static uint s_LastError;
        public static uint s_MstMode;

        public static uint TalretecGetError() => s_LastError;
        public static uint TalretecGetMstMode() => s_MstMode;
    }
}
