namespace Hcl.Actor.File
{
    /// <summary>
    /// Hcell 에서 한글 문서를 생성하는 UI 액터
    ///
    /// [한글 문서]
    /// </summary>
    internal class HWPTypeDocumentActor : TypeDocumentBaseActor
    {
        /// <summary>
        /// HWPTypeDocumentActor 생성자
        /// </summary>
        public HWPTypeDocumentActor()
        {
            // Extension that selects which document type is created.
            this.DocType = ".hwp";
        }
    }
}
