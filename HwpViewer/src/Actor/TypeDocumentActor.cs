/*
 * Opens a new office file of a fixed type. Each subclass sets DocType to an extension in its
 * constructor, and the base execute passes it to OpenOfficeFile with 0 and false. When DocType is
 * left empty, as in the base class itself, execute returns false without opening anything.
 */
using System;

namespace Hwp.Actor
{
    class TypeDocumentBaseActor : HwpActionImplFrameActor
    {
        protected String DocType
        {
            get;
            set;
        }

        public TypeDocumentBaseActor() : base()
        {
            DocType = "";
        }

        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            if (String.IsNullOrEmpty(DocType))
            {
                return false;
            }
            return Talretec.Office.Util.OfficeUtil.OpenOfficeFile(HwpApp.ControlEngine, DocType, 0, false);
        }
    }
    
    class HCellTypeDocumentActor : TypeDocumentBaseActor
    {
        public HCellTypeDocumentActor() : base()
        {
            DocType = ".cell";

        }
    }

    class MelvaNorTypeDocumentActor : TypeDocumentBaseActor
    {
        public MelvaNorTypeDocumentActor() : base()
        {
            DocType = ".show";
        }
    }

    class HWordTypeDocumentActor : TypeDocumentBaseActor
    {
        public HWordTypeDocumentActor() : base()
        {
            DocType = ".hwdt";

        }
    }
}
