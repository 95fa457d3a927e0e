/*
 * Starts a program under the token of the explorer.exe in the caller's session. This lets an
 * elevated process launch a child as that shell's user. UnelevatedRunner opens explorer's process
 * and token, duplicates the token into a primary token, and hands it to CreateProcessWithTokenW.
 * The child then runs on its own. Each failing API call becomes a Win32Exception through
 * ThrowLast, and the finally block closes every handle that was opened.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Diagnostics;

namespace EvriLor.Update.UpdateControl.Util
{
	class UnelevatedRunnerWithToken
	{
		#region P/Invoke: CreateProcessWithTokenW / DuplicateTokenEx
		[DllImport("kernel32.dll", SetLastError = true)]
		static extern IntPtr OpenProcess(int access, bool inherit, int pid);

		[DllImport("advapi32.dll", SetLastError = true)]
		static extern bool OpenProcessToken(IntPtr hProcess, int desiredAccess, out IntPtr token);

		[DllImport("advapi32.dll", SetLastError = true)]
		static extern bool DuplicateTokenEx(IntPtr ExistingTokenHandle, int dwDesiredAccess,
											IntPtr lpTokenAttributes, int ImpersonationLevel,
											int TokenType, out IntPtr DuplicateTokenHandle);

		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern bool CreateProcessWithTokenW(
			IntPtr hToken,
			int dwLogonFlags,
			string lpApplicationName,
			string lpCommandLine,
			int dwCreationFlags,
			IntPtr lpEnvironment,
			string lpCurrentDirectory,
			ref STARTUPINFO lpStartupInfo,
			out PROCESS_INFORMATION lpProcessInformation);

		[DllImport("kernel32.dll", SetLastError = true)]
		static extern bool CloseHandle(IntPtr h);

		/// <summary>
		/// Field order and types follow the native STARTUPINFOW layout for sequential marshaling;
		/// reordering the fields would break the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct STARTUPINFO
		{
			public int cb;
			public string lpReserved, lpDesktop, lpTitle;
			public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars,
					   dwFillAttribute, dwFlags;
			public short wShowWindow, cbReserved2;
			public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
		}

		struct PROCESS_INFORMATION
		{
			public IntPtr hProcess, hThread;
			public int dwProcessId, dwThreadId;
		}
		#endregion

		/// <summary>언엘리베이티드 실행 (exePath, args, workingDir)</summary>
		public static void UnelevatedRunner(string exePath, string args = null, string workingDir = null)
		{
			// 1) 셸 토큰 획득
			int sessionId = Process.GetCurrentProcess().SessionId;
			// FirstOrDefault gives null when no explorer runs in this session. That null becomes
			// an InvalidOperationException before any handle is opened.
			Process shell = Process.GetProcessesByName("explorer").FirstOrDefault(p => p.SessionId == sessionId)
						 ?? throw new InvalidOperationException("explorer.exe가 필요합니다.");

			// All three handles start as IntPtr.Zero, so finally closes only the ones actually
			// obtained, whichever step throws.
			IntPtr hProc = IntPtr.Zero, hTok = IntPtr.Zero, dupTok = IntPtr.Zero;
			try
			{
				hProc = OpenProcess(0x1000 /* PROCESS_QUERY_LIMITED_INFORMATION */, false, shell.Id);
				// The explorer.exe of the current process's session is used, so on multi-session
				// systems the token belongs to the user of this session.
				if (hProc == IntPtr.Zero) ThrowLast("OpenProcess");

				if (!OpenProcessToken(hProc, 0x0002 | 0x0008 /* TOKEN_DUPLICATE | TOKEN_QUERY */, out hTok))
					ThrowLast("OpenProcessToken");

				// The explorer token was opened with only duplicate and query rights. This copy is
				// a primary token carrying the wider access mask that is passed to
				// CreateProcessWithTokenW.
				if (!DuplicateTokenEx(hTok,
									  0x018B,                     // ASSIGN_PRIMARY | DUPLICATE | QUERY | ADJUST_DEFAULT | ADJUST_SESSIONID
									  IntPtr.Zero,
									  2,                          // SecurityImpersonation
									  /* TokenPrimary */ 1,
									  out dupTok))
					ThrowLast("DuplicateTokenEx");

				// 2) CreateProcessWithTokenW 호출
				STARTUPINFO si = new STARTUPINFO
				{
					cb = Marshal.SizeOf<STARTUPINFO>(),
					lpDesktop = @"winsta0\default"
				};

				// The exe path is quoted so spaces survive parsing: exePath C:\Apps\a b.exe with
				// args /s gives "C:\Apps\a b.exe" /s, and null or empty args add nothing.
				// lpApplicationName is null, so the first token of this line names the program.
				if (!CreateProcessWithTokenW(
					dupTok,
					1,                                  // LOGON_WITH_PROFILE
					null,
					$"\"{exePath}\"{(string.IsNullOrEmpty(args) ? "" : " " + args)}",
					0x400,                              // CREATE_UNICODE_ENVIRONMENT
					IntPtr.Zero,
					string.IsNullOrEmpty(workingDir) ? null : workingDir,
					ref si,
					out PROCESS_INFORMATION pi))
					ThrowLast("CreateProcessWithTokenW");

				// 핸들 반환 (비동기 실행)
				if (pi.hProcess != IntPtr.Zero) CloseHandle(pi.hProcess);
				if (pi.hThread != IntPtr.Zero) CloseHandle(pi.hThread);
			}
			finally
			{
				// Closes the handles in reverse order of opening; the child keeps running after
				// they are released.
				if (dupTok != IntPtr.Zero) CloseHandle(dupTok);
				if (hTok != IntPtr.Zero) CloseHandle(hTok);
				if (hProc != IntPtr.Zero) CloseHandle(hProc);
			}
		}

		/// <summary>
		/// Must run right after the failing call so GetLastWin32Error still holds that call's code;
		/// SetLastError = true on the imports makes the code available.
		/// </summary>
		static void ThrowLast(string api)
		{
			throw new Win32Exception(Marshal.GetLastWin32Error(), api + " 실패");
		}
	}
}
