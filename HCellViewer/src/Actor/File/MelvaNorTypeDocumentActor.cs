namespace Hcl.Actor.File
{
    /// <summary>
    /// Hcell 에서 Melvanor 문서를 생성하는 UI 액터
    ///
    /// [Melvanor 문서]
    /// </summary>
    internal class MelvaNorTypeDocumentActor : TypeDocumentBaseActor
    {
        /// <summary>
        /// MelvaNorTypeDocumentActor 생성자
        /// </summary>
        public MelvaNorTypeDocumentActor()
        {
            // Extension that selects which document type is created here.
            this.DocType = ".show";
        }
    }
}
