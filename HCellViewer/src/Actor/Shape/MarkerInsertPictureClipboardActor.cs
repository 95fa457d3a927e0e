using Hcl;
using Hcl.Actor.Office;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 차트-표식-표식채우기-그림 클립보드 파일 삽입 표식 선택 WPF
	/// </summary>
	class MarkerInsertPictureClipboardActor : InsertPictureClipboardActor
	{
		/// <summary>
		/// Inherits the clipboard picture insertion behavior.
		/// </summary>
		public MarkerInsertPictureClipboardActor()
		{
		}
	}
}
