/*
 * Sign-in outcomes reported by ITalretecOAuth.GetErrorCode; None is the default value, zero.
 */
using System.Runtime.InteropServices;

namespace Talretec.OAuth
{
	[ComVisible(true)]
	public enum MessageCode
	{
		None,
		OK,
		Abort,
		Error_TimeOut,
		Error_HttpListener_AccessDenied,
		Error_HttpListener_Exception,
		Error_UnknownException
	}
}
