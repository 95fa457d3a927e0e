using System;
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hcl.Actor.File
{
    /// <summary>
    /// Hcell 에서 지정된 Office 문서를 생성하는 UI 액터
    /// HclApp.Instance.Current.ExecuteOpenDocumentByHccf 사용을 권장 되었으나, 프로젝트 종속성 문제로 HclAppModule 에서 사용이 불가능 하여 사용
    /// </summary>
    internal class TypeDocumentBaseActor : HclFrameActor
    {
        /// <summary>
        /// Guards against running disposal twice.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// DocType
        /// </summary>
        protected string DocType { get; set; }

        /// <summary>
        /// TypeDocumentBaseActor 생성자
        /// </summary>
        public TypeDocumentBaseActor()
        {
            this.DocType = "";
        }

        /// <summary>
        /// Subclasses must set DocType to a file extension; an empty DocType makes the command do
        /// nothing and return false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (String.IsNullOrEmpty(DocType))
                return false;

            return OfficeUtil.OpenOfficeFile(HclApp.ControlEngine, DocType, 0, false, false, "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing)
            {
                // Released only on explicit disposal, not during finalisation.
                DocType = null;
            }
            base.Dispose(disposing);

            // Set after base disposal so a repeated call returns early.
            disposed = true;
        }
    }
}
