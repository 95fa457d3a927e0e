using Talretec.Controls;
using Hcl;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// Hcell 에서 PDF to Office 기능의 UI 액터
    /// HclApp.Instance.Current.ExecuteConvertToPDFAction 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    /// 
    /// [PDF to Office]
    /// </summary>
    internal class ConvertPDFToOfficeDlgActor : HclFrameActor
    {
        /// <summary>
        /// Null and 0 let the file manager prompt for the source PDF.
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            return HclFileManager.Instance.ConvertPdfToOffice(null, 0);
        }
    }
}
