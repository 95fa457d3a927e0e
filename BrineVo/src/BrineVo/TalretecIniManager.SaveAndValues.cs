namespace BrineVo
{
    public partial class TalretecIniManager
    {
        /// <summary>
        /// Writes the sections to path; a null path has no file to go to and fails.
        /// </summary>
        public unsafe bool SaveCfgToFile(string path)
        {
            fixed (char* file = path)
            {
                return NativeMethods.IniManager_SaveCfgToFile(nativePointer, (ushort*)file) == (int)Result.INI_SUCCESS;
            }
        }

        /// <summary>
        /// The value of id in the named section, or null when either is missing.
        /// </summary>
        public string GetValueStr(string wsecname, string wid, bool ignoreCase)
        {
            for (int secidx = 0; secidx < GetSecCount(); secidx++)
            {
                if (string.Compare(GetSectionName(secidx), wsecname, ignoreCase) == 0)
                {
                    return GetValueStr(secidx, wid, ignoreCase);
                }
            }
            return null;
        }

        public string GetValueStr(int secidx, string wid, bool ignoreCase)
        {
            for (int idx = 0; idx < GetIdCount(secidx); idx++)
            {
                if (string.Compare(GetIdStr(secidx, idx), wid, ignoreCase) == 0)
                {
                    return GetValueStr(secidx, idx);
                }
            }
            return null;
        }
    }
}
