namespace Hcl.Actor.File
{
    /// <summary>
    /// Hcell 에서 Hword 문서를 생성하는 UI 액터
    ///
    /// [Hword 문서]
    /// </summary>
    internal class HWordTypeDocumentActor : TypeDocumentBaseActor
    {
        /// <summary>
        /// HWordTypeDocumentActor 생성자
        /// </summary>
        public HWordTypeDocumentActor()
        {
            // Extension that selects which document type is created here.
            this.DocType = ".hwdt";
        }
    }
}
