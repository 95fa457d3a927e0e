using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 텍스처 리스트 업데이터
	/// </summary>
	class FillTextureListUpdater : HclSelectEditableUpdater
	{
		/// <summary>
		/// Always -1, so no texture is ever shown as selected in the preview.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			// 미리보기에서는 텍스처 선택 표시가 안되야 함
			return -1;
		}
	}
}
