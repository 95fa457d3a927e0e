using System;
using BriraTor;

namespace HwpEngineWrapper
{
    /// <summary>
    /// The engine's bibliography source list: saves the sources of a parameter set to a file and
    /// loads them back into one.
    /// </summary>
    public class HwpBibliographyCli
    {
        static HwpBibliographyCli s_Instance = null;

        public static HwpBibliographyCli Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new HwpBibliographyCli();
                return s_Instance;
            }
        }

        private HwpBibliographyCli()
        {
        }

        public unsafe bool LoadBibliography(string path, TalretecParameterSet set)
        {
            if (string.IsNullOrEmpty(path) || set == null)
                return false;
            return HwpEngine.LoadBibliography(path, set.GetNative());
        }

        public unsafe bool SaveBibliography(string path, TalretecParameterSet set)
        {
            if (string.IsNullOrEmpty(path) || set == null)
                return false;
            return HwpEngine.SaveBibliography(path, set.GetNative());
        }
    }
}
