using Talretec.Controls;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// Hcell 에서 파일을 저장하는 기능의 UI 액터
    /// HclApp.Instance.Current.ExecuteSaveAction 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    /// 
    /// [저장]
    /// </summary>
    internal class SaveActor : HclFrameActor
    {
        /// <summary>
        /// Plain save in HANCELL format; null path keeps the current document location.
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
                return false;

            return frame.SaveDocument((uint)HclDef.SaveOption.SAVE, null, HclDef.HclFileType.HANCELL);
        }
    }
}
