/*
 * OutLine takes a format and arguments, but its body is empty.
 */
namespace EvriLor.Update.UpdateControl.Util
{
	internal class TraceUtil
	{
		#region 디버그 창에 메세지 표시
		public static void OutLine(string format, params object[] args)
		{
		}
		#endregion
	}
}
