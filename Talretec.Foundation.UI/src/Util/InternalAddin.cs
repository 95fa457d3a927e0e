/*
 * Static pass-throughs to NativeMethods for loading, checking for and downloading internal add-in
 * modules, freeing a loaded module handle and reading a count. Each returns the native result
 * unchanged.
 */
using Talretec.Controls.Native;

namespace Talretec.Util
{
	public static class InternalAddin
	{
		public static nint TalretecLoadInternalAddinModule(string dllPath, string resActionID, bool isAutoFree)
		{
			return NativeMethods.TalretecLoadInternalAddinModule(dllPath, resActionID, isAutoFree);
		}

		public static bool TalretecExistInternalAddin(string path)
		{
			return NativeMethods.TalretecExistInternalAddin(path);
		}

		public static bool TalretecDownloadInternalAddin(string resActionID)
		{
			return NativeMethods.TalretecDownloadInternalAddin(resActionID);
		}

		public static bool FreeLibrary(nint hModule)
		{
			return NativeMethods.FreeLibrary(hModule);
		}

		public static int GetTalretecHjDicCount()
		{
			return NativeMethods.GetTalretecHjDicCount();
		}
	}
}
