/*
 * Bit flags describing what changed, passed to updaters as their flag argument. Each single flag
 * is a distinct power of two, and the grouped masks OR several of them together. All (-1) has
 * every bit set, and None is 0.
 */
namespace Hsl.Updater
{
    internal static class HslUpdaterFlag
    {
        public const int All = -1;
        public const int None = 0;

        public const int ChangeShapeSelection = 1;
        public const int ChangeShapeProperty = 2;
        public const int ChangeSelectedCell = 4;
        /// <summary>
        /// 1 | 2 | 4 = 7.
        /// </summary>
        public const int ShapeUpdateFlag = ChangeShapeSelection
                                         | ChangeShapeProperty
                                         | ChangeSelectedCell;

        public const int ResetPage = 8;

        public const int ChangeZoom = 16;
        public const int ChangeWorkingPage = 32;
        public const int ModifyWorkingPage = 64;
        public const int ChangeEditState = 128;
        /// <summary>
        /// 8 | 32 | 64 | 128 = 232. ChangeZoom (16) is not part of this mask.
        /// </summary>
        public const int ViewUpdateFlag = ResetPage
                                        | ChangeWorkingPage
                                        | ModifyWorkingPage
                                        | ChangeEditState;

        public const int ChangeTextEditingState = 256;
        public const int ChangeTextCaret = 512;
        public const int ChangeText = 1024;
        /// <summary>
        /// 256 | 512 | 1024 = 1792.
        /// </summary>
        public const int TextUpdateFlag = ChangeTextEditingState
                                        | ChangeTextCaret
                                        | ChangeText;

        public const int Workspace = 2048;
        public const int ChangeTranslateWS = 4096;
        public const int ChangeAnimationWS = 8192;
        public const int RehearsalToolbar = 16384;
        public const int MediaToolbar = 32768;

        public const int StatusBar = 65536;

        public const int ChangeDocument = 131072;

        public const int InitLayout   = 262144;
        public const int Activate     = 524288;

        /// <summary>
        /// True when any bit is shared. Example: flags ChangeZoom|ChangeText = 1040, and 1040 &amp;
        /// 1792 (TextUpdateFlag) = 1024, so the result is true. All contains every flag, and None
        /// contains none.
        /// </summary>
        public static bool IsContain(int flags, int checkFlag)
        {
            return (flags & checkFlag) != 0;
        }

        /// <summary>
        /// Exact match only, so IsEqual(All, ChangeZoom) is false even though All contains
        /// ChangeZoom.
        /// </summary>
        public static bool IsEqual(int flags, int checkFlag)
        {
            return flags == checkFlag;
        }
    }
}
