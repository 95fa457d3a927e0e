// Stand-in for the office utility engine's (TalretecOfficeUtil) 3D renderer state and image filter
// policy behind BrineVo.Render3DUtil and BrineVo.DrawUtil. No 3D renderer runs here, so it has not
// started; the policy keeps the extensions (such as ".emf") whose import filter is turned off.
using System;
using System.Collections.Generic;
using System.IO;

namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        public static bool s_Render3DStarted;
        public static readonly HashSet<string> s_DisabledImageFilters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static bool Render3DIsStarted() => s_Render3DStarted;

        public static bool DrawUtilIsImageFilterEnabled(ushort* path)
        {
            string text = Text(path);
            return string.IsNullOrEmpty(text) || !s_DisabledImageFilters.Contains(Path.GetExtension(text));
        }
    }
}
