/*
 * Keeps per-control lists of recently used values in the IniManager store, under the application
 * key held in hwpAppName. Each entry is saved as a one-element XML fragment named after the
 * control id. The fragment holds the value in an Item attribute and, for numbering entries, a
 * GroupIndex attribute as well. Readers fetch entries by position and parse them back. The add
 * methods read the current list first and skip values already stored, and DeleteItem clears the
 * list and re-adds what remains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Talretec.Controls;
using Talretec.Office.Util;



namespace Hwp.Dlg
{
    public class HwpDlgRecentManager : OfficeRecentManager
    {
        /// <summary>
        /// Pair of group and item index, kept as the strings read from XML. The int methods parse
        /// them with Convert.ToInt16, so a null string reads as 0, while text that is not a number
        /// in the Int16 range throws.
        /// </summary>
        public class NumberingItem
        {
            public string GroupIndex { get; set; }
            public string ItemIndex { get; set; }
            public NumberingItem(string groupIndex, string itemIndex)
            {
                GroupIndex = groupIndex;
                ItemIndex = itemIndex;
            }

            /// <summary>
            /// Ordinal string comparison, so "1" and "01" count as different items.
            /// </summary>
            public bool IsEqual(string groupIndex, string itemIndex)
            {
                return (GroupIndex == groupIndex && ItemIndex == itemIndex) ? true : false;
            }

            /// <summary>
            /// Compares parsed values, so here "1" and "01" are equal.
            /// </summary>
            public bool IsEqual(int groupindex, int itemIndex)
            {
                return (GroupIndexToInt() == groupindex && ItemIndexToInt() == itemIndex) ? true : false;
            }

            public int GroupIndexToInt()
            {
                return Convert.ToInt16(GroupIndex);
            }

            public int ItemIndexToInt()
            {
                return Convert.ToInt16(ItemIndex);
            }
        }

        /// <summary>
        /// Builds the stored form of a plain entry. For example, ctrlId "FontCombo" and item
        /// "Arial" give &lt;FontCombo Item="Arial" /&gt;.
        /// </summary>
        public static string ItemToXml(string ctrlId, string item)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            settings.NewLineChars = Environment.NewLine;

            StringBuilder sb = new StringBuilder();

            using (XmlWriter xmlWriter = XmlWriter.Create(sb, settings))
            {
                xmlWriter.WriteStartElement(ctrlId);
                xmlWriter.WriteAttributeString("Item", item.ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.Flush();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Application key passed first to every IniManager call in this class. As a public static
        /// field, changing it redirects all instances.
        /// </summary>
        public static string hwpAppName = "Hwp";

        /// <summary>
        /// Returns null for null or empty input, or when the root has no Item attribute. Malformed
        /// XML makes LoadXml throw XmlException.
        /// </summary>
        public static string XmlToItem(string xml)
        {
            if (String.IsNullOrEmpty(xml))
                return null;

            XmlDocument doc = new XmlDocument();

            doc.LoadXml(xml);

            XmlNode node = doc.DocumentElement;
            if (node == null)
                return null;

            if (node.Attributes["Item"] != null)
                return node.Attributes["Item"].Value;

            return null;
        }

        /// <summary>
        /// Returns the values in stored order, querying the count again on each pass. An entry
        /// without an Item attribute contributes a null.
        /// </summary>
        public List<string> GetItem(string groupName, string ctrlId)
        {
            List<string> retItems = new List<string>();

            for ( int i = 0 ; i < IniManager.GetElementCount(hwpAppName, groupName, ctrlId, false) ; i++ )
            {
                string xml = IniManager.GetElement(hwpAppName, groupName, ctrlId, i, false);
                retItems.Add(XmlToItem(xml));
            }

            return retItems;
        }

        /// <summary>
        /// Single-entry form of the list reader, with the same null results.
        /// </summary>
        public string GetItem( string groupName,  string ctrlId, int index )
        {
            string xml = IniManager.GetElement(hwpAppName, groupName, ctrlId, index, false);
            return XmlToItem(xml);
        }

        /// <summary>
        /// Requires Item; a missing GroupIndex defaults to "0", so &lt;List Item="3" /&gt; gives
        /// group "0" and item "3". Null or empty input, or a missing Item, gives null.
        /// </summary>
        private NumberingItem XmlToNumberingItem(string xml)
        {
            if (String.IsNullOrEmpty(xml))
                return null;

            XmlDocument doc = new XmlDocument();

            doc.LoadXml(xml);

            XmlNode node = doc.DocumentElement;
            if (node == null)
                return null;

            string groupIndex = "0";
            string itemIndex = "0";

            if (node.Attributes["Item"] != null)
                itemIndex = node.Attributes["Item"].Value;
            else
                return null ;

            if (node.Attributes["GroupIndex"] != null)
                groupIndex = node.Attributes["GroupIndex"].Value;
            else
                groupIndex = "0";


            NumberingItem item = new NumberingItem(groupIndex, itemIndex);
            return item;
        }

        /// <summary>
        /// Same layout as ItemToXml with GroupIndex written before Item, for example &lt;List
        /// GroupIndex="2" Item="5" /&gt;.
        /// </summary>
        private string NumberingItemToXml(string ctrlId, string groupIndex, string itemIndex)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            settings.NewLineChars = Environment.NewLine;

            StringBuilder sb = new StringBuilder();

            using (XmlWriter xmlWriter = XmlWriter.Create(sb, settings))
            {
                xmlWriter.WriteStartElement(ctrlId);
                xmlWriter.WriteAttributeString("GroupIndex", groupIndex);
                xmlWriter.WriteAttributeString("Item", itemIndex);
                xmlWriter.WriteEndElement();

                xmlWriter.Flush();
            }

            return sb.ToString();
        }


        /// <summary>
        /// A position in the result holds null where the stored entry lacks an Item attribute.
        /// </summary>
        public List<NumberingItem> GetNumberItem(string groupName, string ctrlId)
        {
            List<NumberingItem> retItems = new List<NumberingItem>();

            for (int i = 0; i < IniManager.GetElementCount(hwpAppName, groupName, ctrlId, false); i++)
            {
                string xml = IniManager.GetElement(hwpAppName, groupName, ctrlId, i, false);
                retItems.Add(XmlToNumberingItem(xml));
            }

            return retItems;
        }

        public NumberingItem GetNumberItem(string groupName, string ctrlId, int index)
        {
            string xml = IniManager.GetElement(hwpAppName, groupName, ctrlId, index, false);
            return XmlToNumberingItem(xml);
        }

        public int GetItemCount(string groupName, string ctrlId)
        {
            return IniManager.GetElementCount(hwpAppName, groupName, ctrlId, false);
        }

        /// <summary>
        /// The control id travels only as the element name inside xml; AddData receives just the
        /// group and the fragment. Duplicates are found with List.Contains, which compares
        /// ordinally.
        /// </summary>
        public void AddItem(string groupName, string ctrlId, string item)
        {
            List<string> items = GetItem(groupName, ctrlId);

            // 추가하려는 항목이 이미 목록에 존재하면 재추가 하지 않음
            if (items.Contains(item))
                return;

            string xml = ItemToXml(ctrlId, item);

            IniManager.AddData(hwpAppName, groupName, xml, false);
        }

        /// <summary>
        /// Each value is checked only against entries stored before the call, because listItems is
        /// not updated in the loop. A value repeated inside items is therefore stored once per
        /// occurrence.
        /// </summary>
        public void AddItem(string groupName, string ctrlId, string[] items)
        {

            List<string> listItems = GetItem(groupName, ctrlId);

            foreach (string str in items)
            {
                if (!(listItems.Contains(str)))
                {
                    string xml = ItemToXml(ctrlId, str);
                    IniManager.AddData(hwpAppName, groupName, xml, false);
                }
            }     
           
        }
        /// <summary>
        /// Skips the add when a stored entry has the same group and item strings. The comparison is
        /// on the strings, not on parsed numbers.
        /// </summary>
        public void AddNumberItem(string groupName, string ctrlId, string groupIndex, string itemIndex)
        {
            List<NumberingItem> items = GetNumberItem(groupName, ctrlId);

            // 추가하려는 항목이 이미 목록에 존재하면 재추가 하지 않음
            foreach (NumberingItem item in items)
            {
                if (item.IsEqual( groupIndex , itemIndex ) == true)
                    return;

            }

            string xml = NumberingItemToXml(ctrlId, groupIndex, itemIndex);

            IniManager.AddData(hwpAppName, groupName, xml, false);
        }

        /// <summary>
        /// Removes every entry for this control in the group.
        /// </summary>
        public void ResetItem(string groupName, string ctrlId)
        {
            IniManager.Clear(hwpAppName, groupName, ctrlId, false);
        }

        /// <summary>
        /// Rebuilds the list without entries equal to item. Surviving values are collected in
        /// order, the list is cleared, and each survivor is added back through AddItem, which also
        /// collapses repeated survivors. Survivors are rewritten in the plain Item-only form. item
        /// must not be null, since Equals is called on it.
        /// </summary>
        public void DeleteItem(string groupName, string ctrlId, string item)
        {
            List<string> items = new List<string>();

            for (int i = 0; i < IniManager.GetElementCount(hwpAppName, groupName, ctrlId, false); i++)
            {
                string xml = IniManager.GetElement(hwpAppName, groupName, ctrlId, i, false);
                if (!(item.Equals(XmlToItem(xml))))
                    items.Add(XmlToItem(xml));
            }

            ResetItem(groupName, ctrlId);

            foreach (string str in items)
                AddItem(groupName, ctrlId, str);
        }
    }
}
