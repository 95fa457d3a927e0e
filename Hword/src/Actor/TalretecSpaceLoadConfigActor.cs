using Talretec.Office.Util;

using Talretec.Controls.Widgets;

using HwordAppModule;
using Talretec.Controls;
using BriraTor;

namespace Hword.Actor
{
	// 도구 -> 설정 불러오기 버튼 클릭 시 설정 불러오기 기능이 수행됨
	class TalretecSpaceLoadConfigActor : HwordActor
	{
		/// <summary>
		/// Result comes straight from the config download.
		/// </summary>
		public override bool Run(RunEventArgs args)
		{
			return TalretecSpaceConfigUtil.DownloadConfigs(HwordApp.ControlEngine);
		}
	}
}
