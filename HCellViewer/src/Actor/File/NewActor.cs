using Talretec.Controls;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary>
    /// Hcell 에서 새 문서를 생성하는 UI 액터
    /// HclApp.Instance.Current.ExecuteNewAction 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    ///
    /// [새 문서]
    /// </summary>
    internal class NewActor : HclFrameActor
    {
        /// <summary>
        /// Opens the new document in HWP frame mode (the current frame only while its workbook is
        /// empty) and returns the file manager's result.
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            return HclFileManager.Instance.NewDocument(Define.HclDef.FrameMode.HWP, false);
        }
    }
}
