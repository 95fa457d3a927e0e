using Talretec.Office.Util;

using Talretec.Controls.Widgets;

using HwordAppModule;
using Talretec.Controls;
using BriraTor;

namespace Hword.Actor
{
	// 설정 초기화 버튼 클릭 시 설정 초기화 기능을 수행
	class TalretecSpaceResetConfigActor : HwordActor
	{
		/// <summary>
		/// Result comes straight from the config reset.
		/// </summary>
		public override bool Run(RunEventArgs args)
		{
			return TalretecSpaceConfigUtil.ResetConfigs(HwordApp.ControlEngine);
		}
	}
}
