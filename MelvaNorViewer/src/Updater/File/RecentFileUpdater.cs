using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

using HD = Hsl.Define.HslDef;
using HslApp = Hsl.HslApp;

namespace Hsl.Updater.File
{
	/// <summary>최근문서를 갱신하기 위한 클래스</summary>
	/// <remarks>
	/// - Recent.(Ctrl+K) 명령어를 사용하려면 다음과 같은 UpdateArgument가 선언되어 있어야한다.<br />
	/// [UpdateArgument(Id = StandardActionID.Recent, SetValue = (int)StandardActionFlag.UpdateAll, UpdaterType = typeof(RecentFileUpdater))]
	/// </remarks>
	internal class RecentFileUpdater : HslUpdater
    {
    }
}
