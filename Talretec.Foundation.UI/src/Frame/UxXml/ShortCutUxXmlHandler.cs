/*
 * Keeps keyboard shortcut definitions in an XML document and records user edits to them. Shortcut
 * elements sit inside shortcutMap elements keyed by a mode attribute. Edits are tracked as change
 * records (Add, Remove, Modify) in the custom map, and these records keep the original mode and
 * keys, so Save can write out only that map and ApplyCustomShortCut can replay it onto another
 * handler's document. Add, Remove, Modify and RemoveAll edit the live document and set IsModified,
 * while Save clears it. Every XPath is built in the shared xPathBuilder, which each helper clears
 * first, so a built path must be used before another helper is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml;

using Talretec.Frame.Loader;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Frame;

namespace Talretec.Frame.UxXml
{
    internal sealed class ShortCutUxXmlHandler : UxXmlHandler
    {
        public ShortCutUxXmlHandler(FrameEngine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Scans every shortcut element in the document, in any map including the custom one, and
        /// returns the ones that collide with the given shortcut. The result is never null and is
        /// empty when nothing matches.
        /// </summary>
        public List<ShortCut> GetConflictedShortCuts(ShortCut shortCut)
        {
            List<ShortCut> list = new List<ShortCut>();
            // The RootPrefix path starts with //, so this searches all depths rather than the
            // children of a single map.
            XmlNodeList nodeList = Doc.SelectNodes(UxXmlDef.RootPrefix + ElementName.Shortcut, UxXmlDef.GetNsMgr(Doc.NameTable));

            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    // Remove records describe shortcuts that are no longer active, so they cannot
                    // conflict.
                    if (node.Attributes[AttributeName.ChangeType] != null && node.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Remove.ToString())
                        continue;

                    // Each node is loaded with the candidate's mode, not with the mode of the map
                    // that holds it.
                    ShortCut loadedShortCut = FrameEngine.FrameSite.LoadShortCut(shortCut.Mode, node);
                    if (loadedShortCut != null)
                    {
                        // The first test passes Key.None as the second key, so a stored shortcut
                        // is also reported when Matches accepts it against only the candidate's
                        // modifiers and first key. The second test compares the whole shortcut.
                        if (loadedShortCut.Matches(shortCut.Modifiers, shortCut.PrevKey, Key.None) || loadedShortCut.Matches(shortCut))
                        {
                            list.Add(loadedShortCut);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Collects, for every shortcut map, the active shortcuts bound to commandName, each paired
        /// with a caption for its map. Returns null when the document has no shortcut maps at all,
        /// otherwise a list that may be empty.
        /// </summary>
        public List<KeyValuePair<string, ShortCut>> GetMappingShortCuts(string commandName)
        {
            XmlNodeList shortcutMapNodeList = Doc.SelectNodes(UxXmlDef.RootPrefix + ElementName.ShortcutMap, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (shortcutMapNodeList == null || shortcutMapNodeList.Count <= 0)
                return null;

            List<KeyValuePair<string, ShortCut>> list = new List<KeyValuePair<string, ShortCut>>();

            string value = null;
            foreach (XmlNode shortcutMapNode in shortcutMapNodeList)
            {
                xPathBuilder.Clear();
                // Selects the map's shortcut children whose command attribute equals commandName,
                // with the name placed inside single quotes in the XPath.
                xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']", UxXmlDef.Prefix, ElementName.Shortcut, AttributeName.Command, commandName);
                XmlNodeList nodeList = shortcutMapNode.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));

                value = (shortcutMapNode.Attributes[AttributeName.ShortcutMode] != null ? shortcutMapNode.Attributes[AttributeName.ShortcutMode].Value : null);
                // Maps without a mode value are skipped, even though their shortcuts were already
                // selected.
                if (string.IsNullOrEmpty(value))
                    continue;

                // A map needs a caption attribute unless its mode value equals
                // AttributeValue.Custom.
                if (shortcutMapNode.Attributes[AttributeName.Caption] == null && value != AttributeValue.Custom)
                    continue;

                var shortCutMode = Loader.Loader.ConvertShortCutMode(shortcutMapNode.Attributes[AttributeName.ShortcutMode]);
                var caption = GetCaption(shortcutMapNode.Attributes[AttributeName.Caption], ContainerType.None, null);
                // When no caption resolves, a non-custom map is labelled with the ToString name of
                // its parsed mode. The custom map may keep an empty or null caption.
                if (string.IsNullOrEmpty(caption) && shortCutMode != ShortCutMode.Custom)
                    caption = shortCutMode.ToString();

                if (nodeList != null && nodeList.Count > 0)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // Remove records are excluded, while Add and Modify records in the custom
                        // map are returned like ordinary shortcuts.
                        if (node.Attributes[AttributeName.ChangeType] != null
                            && node.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Remove.ToString())
                        {
                            continue;
                        }

                        // Nodes for which LoadShortCut returns null are dropped.
                        var shortCut = FrameEngine.FrameSite.LoadShortCut(shortCutMode, node);
                        if (shortCut != null)
                            list.Add(new KeyValuePair<string, ShortCut>(caption, shortCut));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Adds newShortCut under mode and returns whether the document changed. It returns false
        /// when an identical entry already exists and no matching Remove record exists. Otherwise
        /// it first tries to fill an empty placeholder entry for the same command, and failing that
        /// it records the change in the custom map.
        /// </summary>
        public bool Add(ShortCutMode mode, ShortCut newShortCut)
        {
            // SelectShortCut searches the map of newShortCut.Mode, which may differ from the mode
            // argument.
            XmlNode node = SelectShortCut(newShortCut);
            if (node != null)
            {
                // An existing entry is accepted only if the custom map holds a Remove record with
                // the same command and keys, meaning the entry was removed earlier.
                node = FindCustomShortCut(newShortCut, ShortCutChangeType.Remove);
                if (node == null)
                    return false;
            }

            XmlNodeList nodeList = SelectShortCuts(mode, newShortCut.CommandName);
            if (nodeList.Count > 0)
            {
                foreach (XmlNode n in nodeList)
                {
                    ShortCut shortCut = FrameEngine.FrameSite.LoadShortCut(mode, n);
                    // An entry is reused only when it loads with no modifiers and no keys yet
                    // carries all three key attributes. Those values are overwritten in place and
                    // no change record is written.
                    if (shortCut.Modifiers == ModifierKeys.None && shortCut.PrevKey == Key.None && shortCut.NextKey == Key.None
                        && n.Attributes[AttributeName.Modifiers] != null && n.Attributes[AttributeName.PrevKey] != null && n.Attributes[AttributeName.NextKey] != null)
                    {
                        n.Attributes[AttributeName.Modifiers].Value = newShortCut.Modifiers.ToShortCutUxXmlValue();
                        n.Attributes[AttributeName.PrevKey].Value = newShortCut.PrevKey.ToShortCutUxXmlValue();
                        n.Attributes[AttributeName.NextKey].Value = newShortCut.NextKey.ToShortCutUxXmlValue();
                        IsModified = true;

                        return true;
                    }
                }
            }

            xPathBuilder.Clear();
            // The mode value is compared exactly against the lowercase ToString of mode, unlike
            // the case-insensitive SelectShortCutMap.
            xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']", UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, mode.ToString().ToLower());

            XmlNode xmlNode = Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
            // Creates the mode's map under the root element when it is missing. With no root
            // element, xmlNode stays null and Add returns false.
            if (xmlNode == null && Doc.DocumentElement != null)
                xmlNode = Doc.DocumentElement.AppendChild(CreateNode(ElementName.ShortcutMap, new string[] { AttributeName.ShortcutMode }, new string[] { mode.ToString().ToLower() }));
            if (xmlNode != null)
            {
                // A pending Remove record for these keys turns the addition into a restore through
                // ModifyCustomShortCut. Otherwise an Add record is appended to the custom map, and
                // on this path the shortcut element itself is not placed in the mode's map.
                if (FindCustomShortCut(newShortCut, ShortCutChangeType.Remove) != null)
                    return ModifyCustomShortCut(newShortCut);
                else
                    return AddCustomShortCut(newShortCut);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removes targetShortCut from the map of its mode and returns whether the document
        /// changed. What happens depends on the changeType attribute of the found node: an Add
        /// record is deleted outright, a Modify record is turned back into a Remove of the original
        /// shortcut, and a plain entry is removed and logged with a Remove record.
        /// </summary>
        public bool Remove(ShortCut targetShortCut)
        {
            XmlNode xmlNode = SelectShortCut(targetShortCut);
            // SelectShortCut returns null both when nothing matches and when several elements
            // match, so an ambiguous target is not removed.
            if (xmlNode == null)
                return false;

            XmlNode shortCutMap = SelectShortCutMap(targetShortCut.Mode);
            if (shortCutMap == null)
                return false;

            if (xmlNode.Attributes[AttributeName.ChangeType] != null)
            {
                // Deleting an Add record undoes a user addition, so nothing else needs to be
                // recorded.
                if (xmlNode.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Add.ToString())
                {
                    shortCutMap.RemoveChild(xmlNode);
                    IsModified = true;

                    return true;
                }
                else if (xmlNode.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Modify.ToString())
                {
                    // Rebuilds the shortcut as it was before the modification, using the original*
                    // attributes of the Modify record.
                    var targetShortCutMode = Loader.Loader.ConvertShortCutMode(xmlNode.Attributes[AttributeName.OriginalMode]);
                    var targetCommandName = Loader.Loader.ConvertString(xmlNode.Attributes[AttributeName.Command]);
                    var targetModifiers = Loader.Loader.ConvertModifiers(xmlNode.Attributes[AttributeName.OriginalModifiers]);
                    var targetPrevKey = Loader.Loader.ConvertKey(xmlNode.Attributes[AttributeName.OriginalPrevKey], this.FrameEngine.UxXmlLoader);
                    var targetNextKey = Loader.Loader.ConvertKey(xmlNode.Attributes[AttributeName.OriginalNextKey], this.FrameEngine.UxXmlLoader);
                    var defaultShortCut = new ShortCut(targetShortCutMode, targetCommandName, targetModifiers, targetPrevKey, targetNextKey);
                    var defaultShortCutMap = SelectShortCutMap(targetShortCutMode);
                    if (defaultShortCutMap != null)
                    {
                        // This assignment changes the caller's object, and the new mode stays even
                        // if the method later returns false.
                        targetShortCut.Mode = defaultShortCut.Mode;
                        // Looks up the current entry, by command and current keys, in the original
                        // mode's map.
                        var mappedShortCut = SelectShortCut(targetShortCut);
                        var customShortCut = CreateCustomShortCutNode(null, defaultShortCut, ShortCutChangeType.Remove);
                        if (mappedShortCut != null && customShortCut != null)
                        {
                            // The entry leaves the original map and the Modify record is dropped.
                            // A Remove record carrying the original keys takes its place, so the
                            // deletion of the default shortcut survives Save.
                            defaultShortCutMap.RemoveChild(mappedShortCut);
                            shortCutMap.RemoveChild(xmlNode);
                            shortCutMap.AppendChild(customShortCut);
                            IsModified = true;
                            return true;
                        }
                    }
                }

                return false;
            }
            else
            {
                // Plain entries are removed only from non-custom maps, and only after
                // RemoveCustomShortCut has written the matching change record.
                if (targetShortCut.Mode != ShortCutMode.Custom
                   && RemoveCustomShortCut(targetShortCut))
                {
                    shortCutMap.RemoveChild(xmlNode);
                    IsModified = true;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces targetShortCut with newShortCut in targetShortCut's map and logs a Modify
        /// record in the custom map. It returns false with no change when either argument is null,
        /// when the target entry or its map is not found, or when the custom map does not exist,
        /// since it is not created here.
        /// </summary>
        public bool Modify(ShortCut targetShortCut, ShortCut newShortCut)
        {
            if (targetShortCut == null || newShortCut == null)
                return false;

            XmlNode xmlNode = SelectShortCut(targetShortCut);
            XmlNode shorcutMap = SelectShortCutMap(targetShortCut.Mode);
            XmlNode shortCutNode = CreateShortCutNode(newShortCut);
            XmlNode customShortCutMap = SelectShortCutMap(ShortCutMode.Custom);
            if (xmlNode != null && shorcutMap != null && shortCutNode != null && customShortCutMap != null)
            {
                // The record keeps targetShortCut's mode and keys as original* values and
                // newShortCut's keys as the current values.
                XmlNode customShortCutNode = CreateCustomShortCutNode(targetShortCut, newShortCut, ShortCutChangeType.Modify);
                if (customShortCutNode != null)
                {
                    customShortCutMap.AppendChild(customShortCutNode);
                    // The old element is removed and the new one appended, so the shortcut moves
                    // to the end of its map.
                    shorcutMap.RemoveChild(xmlNode);
                    shorcutMap.AppendChild(shortCutNode);
                    IsModified = true;

                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Writes the change record for an addition into the custom map, creating the map if
        /// needed. If a Remove record with the same command and keys exists, it is swapped for a
        /// Modify record; otherwise an Add record is appended. Add calls this only after finding no
        /// such Remove record, so from Add it takes the Add branch.
        /// </summary>
        private bool AddCustomShortCut(ShortCut newShortCut)
        {
            XmlNode customMapNode = GetCustomMapNode();
            if (customMapNode != null)
            {
                XmlNode removeCustomShortCutNode = FindCustomShortCut(newShortCut, ShortCutChangeType.Remove);
                if (removeCustomShortCutNode != null)
                {
                    // The old shortcut is loaded from the Remove record using the mode stored in
                    // its originalMode attribute.
                    ShortCut oldShortCut = FrameEngine.FrameSite.LoadShortCut(Loader.Loader.ConvertShortCutMode(removeCustomShortCutNode.Attributes[AttributeName.OriginalMode]), removeCustomShortCutNode);
                    // Here newShortCut supplies the original* values and the loaded shortcut
                    // supplies the current keys.
                    XmlNode customShortCutNode = CreateCustomShortCutNode(newShortCut, oldShortCut, ShortCutChangeType.Modify);
                    if (customShortCutNode != null)
                    {
                        customMapNode.RemoveChild(removeCustomShortCutNode);
                        customMapNode.AppendChild(customShortCutNode);
                        IsModified = true;
                        return true;
                    }
                }
                else
                {
                    XmlNode customShortCutNode = CreateCustomShortCutNode(null, newShortCut, ShortCutChangeType.Add);
                    if (customShortCutNode != null)
                    {
                        customMapNode.AppendChild(customShortCutNode);
                        IsModified = true;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the change record for a removal into the custom map. If an Add record with the
        /// same command and keys exists, it is replaced by a Modify record built from it; otherwise
        /// a Remove record is appended. It returns false when no custom map can be found or
        /// created, or when no node is built.
        /// </summary>
        private bool RemoveCustomShortCut(ShortCut newShortCut)
        {
            XmlNode customMapNode = GetCustomMapNode();
            if (customMapNode != null)
            {
                XmlNode addedCustomShortCutNode = FindCustomShortCut(newShortCut, ShortCutChangeType.Add);
                if (addedCustomShortCutNode != null)
                {
                    ShortCut oldShortCut = FrameEngine.FrameSite.LoadShortCut(Loader.Loader.ConvertShortCutMode(addedCustomShortCutNode.Attributes[AttributeName.OriginalMode]), addedCustomShortCutNode);
                    XmlNode customShortCutNode = CreateCustomShortCutNode(newShortCut, oldShortCut, ShortCutChangeType.Modify);
                    if (customShortCutNode != null)
                    {
                        customMapNode.RemoveChild(addedCustomShortCutNode);
                        customMapNode.AppendChild(customShortCutNode);
                        IsModified = true;
                        return true;
                    }
                }
                else
                {
                    // Passing null as the default shortcut makes originalMode the shortcut's own
                    // mode and leaves out the original* keys.
                    var customShortCutNode = CreateCustomShortCutNode(null, newShortCut, ShortCutChangeType.Remove);
                    if (customShortCutNode != null)
                    {
                        customMapNode.AppendChild(customShortCutNode);
                        IsModified = true;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Restores a shortcut that has a Remove record by recreating its element in the map named
        /// by the record's originalMode and updating the custom map. It returns false when no
        /// matching Remove record or target map exists.
        /// </summary>
        private bool ModifyCustomShortCut(ShortCut newShortCut)
        {
            XmlNode customMapNode = GetCustomMapNode();
            if (customMapNode != null)
            {
                XmlNode customShortCutNode = FindCustomShortCut(newShortCut, ShortCutChangeType.Remove);
                if (customShortCutNode != null)
                {
                    ShortCut oldShortCut = FrameEngine.FrameSite.LoadShortCut(Loader.Loader.ConvertShortCutMode(customShortCutNode.Attributes[AttributeName.OriginalMode]), customShortCutNode);
                    XmlNode newCustomShortCutNode = CreateCustomShortCutNode(oldShortCut, newShortCut, ShortCutChangeType.Modify);
                    if (newCustomShortCutNode != null)
                    {
                        // FindCustomShortCut matched the Remove record on these same modifiers and
                        // keys. When the loaded values agree, the removal is simply undone: the
                        // element goes back and the Remove record is deleted with no replacement.
                        if (oldShortCut.Modifiers == newShortCut.Modifiers
                            && oldShortCut.PrevKey == newShortCut.PrevKey
                            && oldShortCut.NextKey == newShortCut.NextKey)
                        {
                            ShortCut cfgShortCut = new ShortCut(Loader.Loader.ConvertShortCutMode(customShortCutNode.Attributes[AttributeName.OriginalMode]), newShortCut.CommandName,
                                newShortCut.Modifiers, newShortCut.PrevKey, newShortCut.NextKey);
                            XmlNode shortCutMap = SelectShortCutMap(Loader.Loader.ConvertShortCutMode(customShortCutNode.Attributes[AttributeName.OriginalMode]));
                            if (shortCutMap != null)
                            {
                                XmlNode shortCutNode = CreateShortCutNode(cfgShortCut);
                                if (shortCutNode != null)
                                {
                                    shortCutMap.AppendChild(shortCutNode);
                                    customMapNode.RemoveChild(customShortCutNode);
                                    IsModified = true;
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            // When the keys differ, the element is recreated with the new keys and
                            // the Remove record is replaced by the Modify record.
                            XmlNode shortCutMap = SelectShortCutMap(Loader.Loader.ConvertShortCutMode(customShortCutNode.Attributes[AttributeName.OriginalMode]));
                            if (shortCutMap != null)
                            {
                                ShortCut cfgShortCut = new ShortCut(Loader.Loader.ConvertShortCutMode(customShortCutNode.Attributes[AttributeName.OriginalMode]), newShortCut.CommandName,
                                               newShortCut.Modifiers, newShortCut.PrevKey, newShortCut.NextKey);
                                XmlNode shortCutNode = CreateShortCutNode(cfgShortCut);
                                if (shortCutNode == null)
                                    return false;

                                shortCutMap.AppendChild(shortCutNode);
                                customMapNode.RemoveChild(customShortCutNode);
                                customMapNode.AppendChild(newCustomShortCutNode);
                                IsModified = true;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the custom shortcut map, appending an empty one with a lowercase mode value to
        /// the root element when none exists. It returns null only when the document has no root
        /// element.
        /// </summary>
        private XmlNode GetCustomMapNode()
        {
            XmlNode customNode = SelectShortCutMap(ShortCutMode.Custom);
            if (customNode == null && Doc.DocumentElement != null)
                customNode = Doc.DocumentElement.AppendChild(CreateNode(ElementName.ShortcutMap, new string[] { AttributeName.ShortcutMode }, new string[] { ShortCutMode.Custom.ToString().ToLower() }));

            return customNode;
        }

        /// <summary>
        /// Searches only the custom map for a change record with the given changeType string and
        /// the same command, modifiers and both keys as shortcut. It returns the first match or
        /// null, and does not compare the mode.
        /// </summary>
        public XmlNode FindCustomShortCut(ShortCut shortcut, ShortCutChangeType chageType)
        {
            var customShortcutMap = SelectShortCutMap(ShortCutMode.Custom);
            if (customShortcutMap != null)
            {
                xPathBuilder.Clear();
                xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']", UxXmlDef.Prefix, ElementName.Shortcut, AttributeName.Command, shortcut.CommandName);
                XmlNodeList nodeList = customShortcutMap.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
                if (nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // Attributes are converted before comparing, so equality is checked on
                        // parsed values rather than on the stored text.
                        if (node.Attributes[AttributeName.ChangeType] != null &&
                            node.Attributes[AttributeName.ChangeType].Value == chageType.ToString() &&
                            Loader.Loader.ConvertModifiers(node.Attributes[AttributeName.Modifiers]) == shortcut.Modifiers &&
                            Loader.Loader.ConvertKey(node.Attributes[AttributeName.PrevKey], this.FrameEngine.UxXmlLoader) == shortcut.PrevKey &&
                            Loader.Loader.ConvertKey(node.Attributes[AttributeName.NextKey], this.FrameEngine.UxXmlLoader) == shortcut.NextKey)
                            return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes every active shortcut bound to commandName across all maps by calling Remove on
        /// each. Individual failures are ignored and nothing is reported back.
        /// </summary>
        public void RemoveAll(string commandName)
        {
            List<KeyValuePair<string, ShortCut>> shortcuts = GetMappingShortCuts(commandName);
            if (shortcuts == null || shortcuts.Count == 0)
                return;

            foreach (KeyValuePair<string, ShortCut> pair in shortcuts)
            {
                Remove(pair.Value);
            }
        }

        /// <summary>
        /// Writes only the custom map to targetFilePath and clears IsModified. When the live
        /// document has no custom map, nothing is written and IsModified keeps its value.
        /// </summary>
        public void Save(string targetFilePath)
        {
            var node = SelectShortCutMap(ShortCutMode.Custom);
            if (node != null)
            {
                // Works on a clone, so the live document keeps every map after saving.
                var xmlDoc = Doc.Clone() as XmlDocument;
                if (xmlDoc.DocumentElement != null)
                {
                    xPathBuilder.Clear();
                    // Keeps maps whose mode is exactly 'custom', the lowercase value written by
                    // GetCustomMapNode. This test is case-sensitive, unlike SelectShortCutMap.
                    xPathBuilder.AppendFormat("{0}{1}[@{2}!='custom']", UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode);

                    var nodeList = xmlDoc.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(xmlDoc.NameTable));
                    if (nodeList == null)
                        return;

                    // The node list is copied first so that removing children does not disturb the
                    // enumeration.
                    foreach (XmlNode currentNode in nodeList.Cast<XmlNode>().ToList())
                        xmlDoc.DocumentElement.RemoveChild(currentNode);

                    xmlDoc.Save(targetFilePath);
                    IsModified = false;

                    return;
                }
            }
        }

        /// <summary>
        /// Builds a detached shortcut element in the root element's namespace, with a command
        /// attribute and one attribute for each key part that is not None. Callers append it
        /// themselves, and a null shortcut gives null.
        /// </summary>
        private XmlNode CreateShortCutNode(ShortCut shortCut)
        {
            if (shortCut == null)
                return null;

            var tempNode = Doc.CreateNode(XmlNodeType.Element, ElementName.Shortcut, Doc.DocumentElement.NamespaceURI);
            var commandAttribute = Doc.CreateAttribute("command");
            commandAttribute.Value = shortCut.CommandName;
            tempNode.Attributes.Append(commandAttribute);
            if (shortCut.Modifiers != ModifierKeys.None)
            {
                var modifiersAttribute = Doc.CreateAttribute("modifiers");
                modifiersAttribute.Value = shortCut.Modifiers.ToShortCutUxXmlValue();
                tempNode.Attributes.Append(modifiersAttribute);
            }
            if (shortCut.PrevKey != Key.None)
            {
                var prevKeyAttribute = Doc.CreateAttribute("prevKey");
                prevKeyAttribute.Value = shortCut.PrevKey.ToShortCutUxXmlValue();
                tempNode.Attributes.Append(prevKeyAttribute);
            }
            if (shortCut.NextKey != Key.None)
            {
                var nextKeyAttribute = Doc.CreateAttribute("nextKey");
                nextKeyAttribute.Value = shortCut.NextKey.ToShortCutUxXmlValue();
                tempNode.Attributes.Append(nextKeyAttribute);
            }
            return tempNode;
        }

        /// <summary>
        /// Builds a detached change-record element with command, changeType and originalMode, then
        /// original* keys (only for Modify records that have a default shortcut), then the current
        /// keys. Key parts equal to None are left out; for example, a shortcut with only modifiers
        /// and prevKey set gets no nextKey attribute.
        /// </summary>
        private XmlNode CreateCustomShortCutNode(ShortCut defaultShortCut, ShortCut shortCut, ShortCutChangeType changeType)
        {
            if (shortCut == null)
                return null;

            var tempNode = Doc.CreateNode(XmlNodeType.Element, ElementName.Shortcut, Doc.DocumentElement.NamespaceURI);
            var commandAttribute = Doc.CreateAttribute(AttributeName.Command);
            commandAttribute.Value = shortCut.CommandName;

            tempNode.Attributes.Append(commandAttribute);
            var changeTypeAttribute = Doc.CreateAttribute(AttributeName.ChangeType);
            changeTypeAttribute.Value = changeType.ToString();

            tempNode.Attributes.Append(changeTypeAttribute);
            var modeAttribute = Doc.CreateAttribute(AttributeName.OriginalMode);
            // For Modify records originalMode names the default shortcut's mode, otherwise the
            // shortcut's own mode, and it is written in lowercase either way.
            if (defaultShortCut != null && changeType == ShortCutChangeType.Modify)
                modeAttribute.Value = defaultShortCut.Mode.ToString().ToLower();
            else
                modeAttribute.Value = shortCut.Mode.ToString().ToLower();

            tempNode.Attributes.Append(modeAttribute);

            if (defaultShortCut != null && changeType == ShortCutChangeType.Modify)
            {
                if (defaultShortCut.Modifiers != ModifierKeys.None)
                {
                    var modifiersAttribute = Doc.CreateAttribute(AttributeName.OriginalModifiers);
                    modifiersAttribute.Value = defaultShortCut.Modifiers.ToShortCutUxXmlValue();
                    tempNode.Attributes.Append(modifiersAttribute);
                }
                if (defaultShortCut.PrevKey != Key.None)
                {
                    var prevKeyAttribute = Doc.CreateAttribute(AttributeName.OriginalPrevKey);
                    prevKeyAttribute.Value = defaultShortCut.PrevKey.ToShortCutUxXmlValue();
                    tempNode.Attributes.Append(prevKeyAttribute);
                }
                if (defaultShortCut.NextKey != Key.None)
                {
                    var nextKeyAttribute = Doc.CreateAttribute(AttributeName.OriginalNextKey);
                    nextKeyAttribute.Value = defaultShortCut.NextKey.ToShortCutUxXmlValue();
                    tempNode.Attributes.Append(nextKeyAttribute);
                }
            }

            if (shortCut.Modifiers != ModifierKeys.None)
            {
                var modifiersAttribute = Doc.CreateAttribute(AttributeName.Modifiers);
                modifiersAttribute.Value = shortCut.Modifiers.ToShortCutUxXmlValue();
                tempNode.Attributes.Append(modifiersAttribute);
            }
            if (shortCut.PrevKey != Key.None)
            {
                var prevKeyAttribute = Doc.CreateAttribute(AttributeName.PrevKey);
                prevKeyAttribute.Value = shortCut.PrevKey.ToShortCutUxXmlValue();
                tempNode.Attributes.Append(prevKeyAttribute);
            }
            if (shortCut.NextKey != Key.None)
            {
                var nextKeyAttribute = Doc.CreateAttribute(AttributeName.NextKey);
                nextKeyAttribute.Value = shortCut.NextKey.ToShortCutUxXmlValue();
                tempNode.Attributes.Append(nextKeyAttribute);
            }
            return tempNode;
        }

        /// <summary>
        /// Returns the first shortcut map whose mode attribute equals the lowercase mode name,
        /// ignoring ASCII case in the stored value, or null if there is none.
        /// </summary>
        public XmlNode SelectShortCutMap(ShortCutMode mode)
        {
            xPathBuilder.Clear();
            // XPath 1.0 has no lower-case function, so translate maps A–Z to a–z before the
            // comparison.
            xPathBuilder.AppendFormat("{0}{1}[translate(@{2}, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='{3}']", UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, mode.ToString().ToLower());
            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// Finds the single shortcut element in the map for shortCut.Mode that has the same command
        /// and every key part that is not None. It returns null when no element or more than one
        /// element matches.
        /// </summary>
        private XmlNode SelectShortCut(ShortCut shortCut)
        {
            xPathBuilder.Clear();
            // The path starts as
            // //prefix:shortcutMap[@shortcutMode='mode']/prefix:shortcut[@command='name'], and
            // later conditions are inserted before the final ']'.
            xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']/{4}:{5}[@{6}='{7}']", UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, shortCut.Mode.ToString().ToLower(), UxXmlDef.Namespace, ElementName.Shortcut, AttributeName.Command, shortCut.CommandName);
            string shortCutXmlPath = xPathBuilder.ToString();
            bool numberKey = false;

            if (shortCut.PrevKey.IsNumberKey() || shortCut.NextKey.IsNumberKey())
                numberKey = true;

            string numberKeyXmlPath = null;
            // For number keys a second path is kept that writes key values with Key.ToString
            // instead of ToShortCutUxXmlValue, so entries stored in either form can be found. Both
            // paths share the modifiers condition.
            if (numberKey)
                numberKeyXmlPath = shortCutXmlPath;

            if (shortCut.Modifiers != ModifierKeys.None)
            {
                // Length - 1 is the position of the closing bracket, so ...[@command='Save']
                // becomes ...[@command='Save' and @modifiers='m'].
                shortCutXmlPath = shortCutXmlPath.Insert(shortCutXmlPath.Length - 1, string.Format(" and @" + AttributeName.Modifiers + "='{0}'", shortCut.Modifiers.ToShortCutUxXmlValue()));
                if (numberKey)
                    numberKeyXmlPath = shortCutXmlPath;
            }
            // A part that is None adds no condition, so it matches elements whatever that
            // attribute holds.
            if (shortCut.PrevKey != Key.None)
            {
                shortCutXmlPath = shortCutXmlPath.Insert(shortCutXmlPath.Length - 1, string.Format(" and @" + AttributeName.PrevKey + "='{0}'", shortCut.PrevKey.ToShortCutUxXmlValue()));
                if (numberKey)
                    numberKeyXmlPath = numberKeyXmlPath.Insert(numberKeyXmlPath.Length - 1, string.Format(" and @" + AttributeName.PrevKey + "='{0}'", shortCut.PrevKey.ToString()));
            }
            if (shortCut.NextKey != Key.None)
            {
                shortCutXmlPath = shortCutXmlPath.Insert(shortCutXmlPath.Length - 1, string.Format(" and @" + AttributeName.NextKey + "='{0}'", shortCut.NextKey.ToShortCutUxXmlValue()));
                if (numberKey)
                    numberKeyXmlPath = numberKeyXmlPath.Insert(numberKeyXmlPath.Length - 1, string.Format(" and @" + AttributeName.NextKey + "='{0}'", shortCut.NextKey.ToString()));
            }


            var nodeList = Doc.SelectNodes(shortCutXmlPath, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (nodeList == null || nodeList.Count == 0)
            {
                // The fallback path is tried only when the primary path finds nothing.
                if (numberKey)
                    nodeList = Doc.SelectNodes(numberKeyXmlPath, UxXmlDef.GetNsMgr(Doc.NameTable));
            }

            if (nodeList == null || nodeList.Count == 0)
                return null;

            // Several matches are treated as not found rather than picking one of them.
            if (nodeList.Count > 1)
                return null;

            if (nodeList.Count == 1)
                return nodeList[0];
            else
                return null;
        }

        /// <summary>
        /// Returns all shortcut elements in the map whose mode value equals the lowercase mode name
        /// and whose attribute named by ElementName.Command equals commandName.
        /// </summary>
        private XmlNodeList SelectShortCuts(ShortCutMode mode, string commandName)
        {
            var xmlPath = string.Format("{0}{1}[@{2}='{3}']/{4}:{5}[@{6}='{7}']", UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, mode.ToString().ToLower(), UxXmlDef.Namespace, ElementName.Shortcut, ElementName.Command, commandName);
            return Doc.SelectNodes(xmlPath, UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// Replays the change records from another handler's custom map onto this document in child
        /// order, so later records act on the result of earlier ones. Records without changeType or
        /// originalMode are skipped, and the bool results of Add, Remove and Modify are ignored.
        /// </summary>
        public void ApplyCustomShortCut(ShortCutUxXmlHandler userUxXmlHandler)
        {
            if (userUxXmlHandler == null)
                return;


            XmlNode nodeCustomShortCutMap = userUxXmlHandler.SelectShortCutMap(ShortCutMode.Custom);
            if (nodeCustomShortCutMap != null)
            {
                foreach (XmlNode node in nodeCustomShortCutMap.ChildNodes)
                {
                    if (node.Attributes[AttributeName.ChangeType] != null
                        && node.Attributes[AttributeName.OriginalMode] != null)
                    {
                        var changeType = node.Attributes[AttributeName.ChangeType].Value;
                        var shortCutMode = Loader.Loader.ConvertShortCutMode(node.Attributes[AttributeName.OriginalMode]);

                        // Each record is loaded with its originalMode, so it is applied to the map
                        // the shortcut first belonged to.
                        ShortCut cfgShortCut = FrameEngine.FrameSite.LoadShortCut(shortCutMode, node);

                        if (changeType == ShortCutChangeType.Add.ToString())
                        {
                            Add(shortCutMode, cfgShortCut);
                        }
                        else if (changeType == ShortCutChangeType.Remove.ToString())
                        {
                            Remove(cfgShortCut);
                        }
                        else if (changeType == ShortCutChangeType.Modify.ToString())
                        {
                            // For Modify records, the target to replace is rebuilt from the
                            // original* attributes, and the loaded record supplies the new keys.
                            ShortCut modifiedShortCut = new ShortCut(shortCutMode, cfgShortCut.CommandName,
                                Loader.Loader.ConvertModifiers(node.Attributes[AttributeName.OriginalModifiers]),
                                Loader.Loader.ConvertKey(node.Attributes[AttributeName.OriginalPrevKey], this.FrameEngine.UxXmlLoader),
                                Loader.Loader.ConvertKey(node.Attributes[AttributeName.OriginalNextKey], this.FrameEngine.UxXmlLoader));

                            Modify(modifiedShortCut, cfgShortCut);
                        }
                    }
                }
            }
        }
    }
}
