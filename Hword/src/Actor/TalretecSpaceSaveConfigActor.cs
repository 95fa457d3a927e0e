using Talretec.Office.Util;

using Talretec.Controls.Widgets;

using HwordAppModule;
using Talretec.Controls;
using BriraTor;

namespace Hword.Actor
{
	// 편집, 도구, 보기, 도움말 -> BackUp 버튼 클릭시 설정 백업 기능이 수행됨
	class TalretecSpaceSaveConfigActor : HwordActor
	{
		/// <summary>
		/// Result comes straight from the config upload.
		/// </summary>
		public override bool Run(RunEventArgs args)
		{
			return TalretecSpaceConfigUtil.UploadConfigs(HwordApp.ControlEngine);
		}
	}
}
