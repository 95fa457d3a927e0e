using Talretec.Controls;
using Talretec.Frame.Dlg;
using System.Windows;

namespace Hword.Actor
{
	//편집, 도구, 보기, 도움말 메뉴 -> 사용자 설정 배치 단추들 클릭 시
    //사용자 설정 다이얼로그를 띄움
    class UserConfigDlgActor : IActor
    {
        /// <summary>
        /// The dialog opens only when the DRM check allows this command.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
            {
                return false;
            }

            using (UserConfigDlg dlg = new UserConfigDlg(args.Engine, HwordApp.Instance.FrameEngine))
            {
                dlg.ShowDialog();
                dlg.Dispose();
            }
            return true;
        }

        public void Dispose()
        {
        }
	}
}
