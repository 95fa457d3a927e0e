using Talretec.Controls;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// Hcell 에서 다른 이름으로 저장을 하는 기능의 UI 액터
    /// HclApp.Instance.Current.ExecuteSaveAsAction 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    /// 
    /// [다른 이름으로 저장]
    /// </summary>
    internal class SaveAsDlgActor : HclFrameActor
    {
        /// <summary>
        /// Null path makes the save-as flow ask for a new location.
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
                return false;

            return frame.SaveDocument((uint)HclDef.SaveOption.SAVE_AS, null, HclDef.HclFileType.HANCELL);
        }
    }
}
