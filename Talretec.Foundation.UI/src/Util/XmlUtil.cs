using System.Xml;
using System.IO;

namespace Talretec.Util
{
	/// <summary>
	/// Extension helpers that parse XML from a path, stream or string and return only the root
	/// element of a new XmlDocument.
	/// </summary>
	public static class XmlUtil
	{
		#region public static XmlNode CreateXmlNodeByFilePath(string filePath)
        public static XmlNode CreateXmlNodeByFilePath(this string filePath)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched
            // while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(filePath);
            // The root element still reaches its XmlDocument through OwnerDocument.
            return xmlDocument.DocumentElement;
        }
		#endregion

		#region public static XmlNode CreateXmlNodeByStream(System.IO.Stream stream)
        public static XmlNode CreateXmlNodeByStream(this Stream stream)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // Parsing starts at the stream's current position.
            xmlDocument.Load(stream);
            return xmlDocument.DocumentElement;
        }
		#endregion

		#region public static XmlNode CreateXmlNodeByText(string text)
        public static XmlNode CreateXmlNodeByText(string text)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // LoadXml treats the text as markup, not a path, and throws XmlException if it is
            // malformed.
            xmlDocument.LoadXml(text);
            return xmlDocument.DocumentElement;
        }
		#endregion
	}
}
