/*
 * Holds the namespace prefix used in every UxXml XPath query and builds a namespace manager that
 * binds that prefix to the document namespace URI. RootPrefix starts with // so queries search all
 * depths.
 */
using System.Xml;

namespace Talretec.Frame.UxXml
{
    public sealed class UxXmlDef
    {
        private static readonly string NamespaceUri = "http://www.vendor.example/office/UxXml";

        public static readonly string Namespace = "talretec";
        public static readonly string Prefix = Namespace + ":";
        public static readonly string RootPrefix = "//" + Namespace + ":";

        public static XmlNamespaceManager GetNsMgr(XmlNameTable nt)
        {
            var nsmgr = new XmlNamespaceManager(nt);
            nsmgr.AddNamespace(UxXmlDef.Namespace, UxXmlDef.NamespaceUri);

            return nsmgr;
        }
    }
}
