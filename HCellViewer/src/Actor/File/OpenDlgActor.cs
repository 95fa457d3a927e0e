using Talretec.Controls;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// Hcell 에서 파일을 여는 기능의 UI 액터
    /// HclApp.Instance.Current.ExecuteOpenAction 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    /// 
    /// [열기]
    /// </summary>
    internal class OpenDlgActor : HclFrameActor
    {
        /// <summary>
        /// Null path lets the file manager show its own open dialog.
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            return HclFileManager.Instance.OpenDocument(null, 0, false);
        }
    }
}
