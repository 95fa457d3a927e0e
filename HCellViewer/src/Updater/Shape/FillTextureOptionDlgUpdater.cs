using System.IO;
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;
using HclEngineWrapper;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 질감 설정 대화 상자의 노브 업데이터
	/// </summary>
	class FillTextureOptionDlgUpdater : HclUpdater
	{
    }
}
