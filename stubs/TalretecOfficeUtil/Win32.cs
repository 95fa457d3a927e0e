// Stand-in for the Windows handle and geometry types that the native office utility engine
// (TalretecOfficeUtil) passes across: opaque handles and the RECT / SIZE layouts.
using System.Runtime.InteropServices;

public struct HWND__ { public int unused; }

public struct HMENU__ { public int unused; }

public struct HKEY__ { public int unused; }

[StructLayout(LayoutKind.Sequential)]
public struct tagRECT { public int left; public int top; public int right; public int bottom; }

[StructLayout(LayoutKind.Sequential)]
public struct tagSIZE { public int cx; public int cy; }
