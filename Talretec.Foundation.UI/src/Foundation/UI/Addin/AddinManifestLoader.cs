/*
 * Reads an add-in manifest XML file into an AddinManifest. It returns null whenever the file is
 * unusable: an unknown root, no host entry for the running application, a host version above the
 * application's file version, no interface assembly version, a missing type or entry assembly, or
 * an id that is not a GUID. Localised values are resolved by comparing the engine's current
 * culture name with the manifest's default locale and, when they differ, preferring child Override
 * elements whose culture matches. Any exception while loading is swallowed and also yields null.
 * The FrameOverrides subtree is stamped with the add-in id, so every element in it carries that
 * attribute.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.UxXml;
using Talretec.Frame.Loader;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Builds on the frame Loader base, whose FrameEngine and helpers (IsIgnoringNode,
    /// ConvertString, HasValue, SetLazyViewInfo) it uses.
    /// </summary>
    internal sealed class AddinManifestLoader : Loader
    {
        public AddinManifestLoader(FrameEngine frameEngine) : base(frameEngine)
        {

        }

        /// <summary>
        /// The manifest object is created before parsing, but it is returned only after every check
        /// passes; each early return gives null.
        /// </summary>
        public AddinManifest Load(string manifestPath)
        {
            AddinManifest manifest = new AddinManifest(FrameEngine);
            XmlDocument document = new XmlDocument();
            try
            {
                // A missing file or malformed XML throws here, and the outer catch turns that into
                // null.
                document.Load(manifestPath);
                // Either root element name is accepted, and the first one is tried first.
                XmlNode rootNode = document.SelectSingleNode(ElementName.TalretecAddinInfo);
                if (rootNode == null)
                {
                    rootNode = document.SelectSingleNode(ElementName.TalretecAddonInfo);
                    if (rootNode == null)
                    {
                        return null;
                    }
                }
                // Requires a Host element under Hosts whose name attribute equals the running
                // application's name; without one, the add-in is rejected for this host.
                XmlNode hostsTagNode = rootNode.SelectSingleNode($"{ElementName.Hosts}/{ElementName.Host}[@{AttributeName.Name}='{FrameEngine.ControlEngine.PathManager.AppName}']");
                if (hostsTagNode == null)
                {
                    return null;
                }
                string strVersion = GetAttributeToString(hostsTagNode, AttributeName.Version);
                // An empty version on the matching host means there is no version limit.
                if (string.IsNullOrEmpty(strVersion) == false)
                {
                    // The application version is the file version of the entry assembly; without
                    // one, the add-in is rejected.
                    string appVersion = GetAppVersion();
                    if (appVersion == null)
                    {
                        return null;
                    }

                    // 업데이트 블럭 버전이 현재 APP 버전보다 높다면
                    if (AddinManager.CompareManifestVersion(strVersion, appVersion) > 0)
                    {
                        // 업뎃블럭 안함.
                        return null;
                    }
                }
                XmlNode hostsNode = rootNode.SelectSingleNode(ElementName.Hosts);
                // Every Host child is recorded, including hosts for other applications, with an
                // empty string for any missing name or version.
                if (hostsNode != null && hostsNode.HasChildNodes == true)
                {
                    foreach (XmlNode hostNode in hostsNode.ChildNodes)
                    {
                        if (hostNode.Name == ElementName.Host)
                        {
                            string name = GetAttributeToString(hostNode, AttributeName.Name);
                            string version = GetAttributeToString(hostNode, AttributeName.Version);
                            manifest.Hosts.Add(new Host(name, version));
                        }
                    }
                }
                // Rejects the add-in when the assembly that defines TalretecAddonBase has no file
                // version; the value itself is not compared with anything.
                if (string.IsNullOrEmpty(GetInterfaceVersion()))
                {
                    return null;
                }

                // GetAttributeToString returns an empty string when the element or attribute is
                // missing. A manifest without a default locale therefore differs from any
                // non-empty culture name, and overrides are turned on.
                manifest.DefaultLocale = GetAttributeToString(rootNode.SelectSingleNode(ElementName.DefaultLocale), AttributeName.Value);

                // Overrides apply only when the current culture differs from the default locale;
                // for example, a default of ko-KR with a current culture of en-US sets this to
                // true.
                bool isOverride = false;
                if (FrameEngine.ControlEngine.PathManager.CultureName != manifest.DefaultLocale)
                {
                    isOverride = true;
                }
                XmlNode typeNode = rootNode.SelectSingleNode(ElementName.Type);
                if (typeNode == null)
                {
                    return null;
                }
                // A missing, empty or unrecognised type value falls back to Web.
                manifest.Type = ConvertAddinType(typeNode, AttributeName.Value);
                if (manifest.Type == AddinType.Dll)
                {
                    // Dll add-ins must name an entry assembly. Its child elements add references,
                    // each kept only when its value ends in .dll with that exact casing.
                    XmlNode entryNode = typeNode.SelectSingleNode(ElementName.EntryAssembly);
                    if (entryNode == null)
                    {
                        return null;
                    }
                    manifest.EntryAssembly = GetAttributeToString(entryNode, AttributeName.Value, isOverride);
                    if (entryNode.HasChildNodes)
                    {
                        foreach (XmlNode node in entryNode.ChildNodes)
                        {
                            if (Loader.IsIgnoringNode(node))
                            {
                                continue;
                            }

                            string reference = GetAttributeToString(node, AttributeName.Value, false);
                            if (string.IsNullOrEmpty(reference) == false && reference.EndsWith(".dll"))
                            {
                                manifest.References.Add(reference);
                            }
                        }
                    }
                }
                // The id must parse as a GUID, but it is stored exactly as written, not in
                // normalised form.
                string id = GetAttributeToString(rootNode.SelectSingleNode(ElementName.Id), AttributeName.Value);                
                if (Guid.TryParse(id, out Guid guid) == false)
                {
                    return null;
                }
                manifest.Id = id;
                manifest.Version = GetAttributeToString(rootNode.SelectSingleNode(ElementName.Version), AttributeName.Value);
                // Author stays null when the manifest has no Author element.
                AddinAuthor author = null;
                XmlNode authorNode = rootNode.SelectSingleNode(ElementName.Author);
                if (authorNode != null)
                {
                    string paramName = Loader.ConvertString(authorNode.Attributes[AttributeName.Name]);
                    string paramUrl = Loader.ConvertString(authorNode.Attributes[AttributeName.Url]);
                    string paramMailto = Loader.ConvertString(authorNode.Attributes[AttributeName.Mailto]);
                    // Only the first Override child that matches the current culture is applied.
                    // Within it, each non-empty attribute replaces the base value, and both paths
                    // out of that branch stop the loop.
                    if (isOverride)
                    {
                        foreach (XmlNode cultureNode in authorNode)
                        {
                            if (cultureNode.Name == ElementName.Override)
                            {
                                if (GetAttributeToString(cultureNode, AttributeName.Culture) == FrameEngine.ControlEngine.PathManager.CultureName)
                                {
                                    string paramTmp = null;

                                    paramTmp = Loader.ConvertString(cultureNode.Attributes[AttributeName.Name]);
                                    if (string.IsNullOrEmpty(paramTmp) == false)
                                    {
                                        paramName = paramTmp;
                                    }

                                    paramTmp = Loader.ConvertString(cultureNode.Attributes[AttributeName.Url]);
                                    if (string.IsNullOrEmpty(paramTmp) == false)
                                    {
                                        paramUrl = paramTmp;
                                    }

                                    paramTmp = Loader.ConvertString(cultureNode.Attributes[AttributeName.Mailto]);
                                    if (string.IsNullOrEmpty(paramTmp) == true)
                                    {
                                        break;
                                    }
                                    paramMailto = paramTmp;
                                    break;
                                }
                            }
                        }
                    }
                    author = new AddinAuthor(paramName, paramUrl, paramMailto);
                }
                manifest.Author = author;
                manifest.Name = GetAttributeToString(rootNode.SelectSingleNode(ElementName.Name), AttributeName.Value, isOverride);
                manifest.Desc = GetAttributeToString(rootNode.SelectSingleNode(ElementName.Desc), AttributeName.Value, isOverride);                

                // 아이콘 리스트 처리
                FileInfo info = new FileInfo(manifestPath);
                // Icon paths are resolved relative to the directory that holds the manifest file.
                string addinDir = info.Directory.FullName;

                XmlNode iconsNode = rootNode.SelectSingleNode(ElementName.Icons);
                if (iconsNode != null && iconsNode.HasChildNodes == true)
                {
                    foreach (XmlNode iconNode in iconsNode)
                    {
                        if (Loader.IsIgnoringNode(iconNode))
                        {
                            continue;
                        }
                        // Icons without a size attribute are skipped; the size string, such as 16,
                        // becomes the icon's key in the manifest.
                        if (iconNode.Attributes[AttributeName.Size] == null)
                        {
                            continue;
                        }

                        Controls.Image image = GetIcon(iconNode, addinDir);

                        if (image != null)
                        {
                            manifest.Icons.Add(iconNode.Attributes[AttributeName.Size].Value, image);
                        }
                    }
                }
                // Permissions default to Read, and Restart to false, when missing or unrecognised.
                manifest.Permissions = ConvertPermissions(rootNode.SelectSingleNode(ElementName.Permissions), AttributeName.Value);
                manifest.Restart = ConvertBool(rootNode.SelectSingleNode(ElementName.Restart), AttributeName.Value);                
                // FrameOverrides remains a node of the loaded document, so later XPath queries
                // made through it search that whole document.
                manifest.FrameOverrides = rootNode.SelectSingleNode(ElementName.FrameOverrides);
                if (manifest.FrameOverrides != null)
                {
                    AddAddinIdAttr(document, manifest.FrameOverrides, manifest.Id);
                }

                return manifest;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Recursively sets the AddinId attribute on this node and every element below it,
        /// overwriting any existing value. Comment children are skipped, and text nodes end the
        /// recursion because their Attributes is null. doc must be the document that owns node,
        /// since the attribute is created there.
        /// </summary>
        public static void AddAddinIdAttr(XmlDocument doc, XmlNode node, string addinId)
        {
            if (node == null || node.Attributes == null)
            {
                return;
            }
            // 노드에 addinId 속성을 추가합니다.
            if (node.Attributes[AttributeName.AddinId] == null)
            {
                XmlAttribute addinIdAttr = doc.CreateAttribute(AttributeName.AddinId);
                addinIdAttr.Value = addinId;
                node.Attributes.Append(addinIdAttr);
            }
            else
            {
                node.Attributes[AttributeName.AddinId].Value = addinId;
            }

            if (node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.NodeType != XmlNodeType.Comment)
                    {
                        AddAddinIdAttr(doc, childNode, addinId);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores a null view or empty text; otherwise it hands the XML text to the base Loader's
        /// SetLazyViewInfo.
        /// </summary>
        public void SetAddinMenusXmlText(ILazyView lazyView, string xmlText)
        {
            if (lazyView == null || string.IsNullOrEmpty(xmlText) == true)
            {
                return;
            }
            SetLazyViewInfo(lazyView, xmlText);
        }

        public static string GetAppVersion()
        {
            return GetAssemblyFileVersion(System.Reflection.Assembly.GetEntryAssembly());
        }        

        public static string GetInterfaceVersion()
        {
            // The interface version is the file version of the assembly that defines
            // TalretecAddonBase.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(Foundation.Interface.TalretecAddonBase));
            if (assembly == null)
            {
                return null;
            }

            string strVersion = GetAssemblyFileVersion(assembly);
            if (string.IsNullOrEmpty(strVersion) == true)
            {
                return null;
            }

            return strVersion;
        }

        /// <summary>
        /// Reads the Win32 version resource of the file at the assembly's location; FileVersion is
        /// null when the file carries no version resource.
        /// </summary>
        private static string GetAssemblyFileVersion(System.Reflection.Assembly assembly)
        {
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
            if (fileVersion != null)
            {
                return fileVersion.FileVersion;
            }
            return null;
        }

        /// <summary>
        /// Returns the attribute value, or an empty string when the node or attribute is missing.
        /// With isOverride, Override children whose culture matches the engine's culture are
        /// checked in order, and the first non-empty value for the same attribute name is returned
        /// instead.
        /// </summary>
        private string GetAttributeToString(XmlNode xmlNode, string attriName, bool isOverride = false)
        {
            if (xmlNode != null && xmlNode.Attributes != null && xmlNode.Attributes[attriName] != null)
            {
                string result = xmlNode.Attributes[attriName].Value;
                if (isOverride == false)
                {
                    return result;
                }

                foreach (XmlNode overrideNode in xmlNode)
                {
                    if (overrideNode.Name != ElementName.Override)
                    {
                        continue;
                    }

                    if (GetAttributeToString(overrideNode, AttributeName.Culture) == FrameEngine.ControlEngine.PathManager.CultureName)
                    {
                        result = GetAttributeToString(overrideNode, attriName);
                        if (string.IsNullOrEmpty(result) == false)
                        {
                            return result;
                        }
                    }
                }
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps the attribute to AddinType by exact, case-sensitive comparison with the
        /// AttributeValue constants; missing, empty or unknown values all become Web.
        /// </summary>
        private AddinType ConvertAddinType(XmlNode xmlNode, string attriName)
        {
            if (xmlNode != null && xmlNode.Attributes != null && xmlNode.Attributes[attriName] != null)
            {
                XmlAttribute attri = xmlNode.Attributes[attriName];
                if (Loader.HasValue(attri) == false)
                {
                    return AddinType.Web;
                }
                if (AttributeValue.Web.Equals(attri.Value))
                {
                    return AddinType.Web;
                }
                else if (AttributeValue.WebInstall.Equals(attri.Value))
                {
                    return AddinType.WebInstall;
                }
                else if (AttributeValue.Dll.Equals(attri.Value))
                {
                    return AddinType.Dll;
                }
                return AddinType.Web;
            }
            return AddinType.Web;
        }

        /// <summary>
        /// Uses the same scheme for permissions, with Read as the fallback for missing, empty or
        /// unknown values.
        /// </summary>
        private PermissionType ConvertPermissions(XmlNode xmlNode, string attriName)
        {
            if (xmlNode != null && xmlNode.Attributes != null && xmlNode.Attributes[attriName] != null)
            {
                XmlAttribute attri = xmlNode.Attributes[attriName];
                if (Loader.HasValue(attri) == false)
                {
                    return PermissionType.Read;
                }
                if (AttributeValue.Read.Equals(attri.Value))
                {
                    return PermissionType.Read;
                }
                else if (AttributeValue.ReadWrite.Equals(attri.Value))
                {
                    return PermissionType.ReadWrite;
                }
                else if (AttributeValue.Write.Equals(attri.Value))
                {
                    return PermissionType.Write;
                }
                return PermissionType.Read;
            }
            return PermissionType.Read;
        }

        /// <summary>
        /// Only exact matches of the true and false constants count; anything else returns
        /// defaultValue, which is false unless the caller passes another value.
        /// </summary>
        private bool ConvertBool(XmlNode xmlNode, string attriName, bool defaultValue = false)
        {
            if (xmlNode != null && xmlNode.Attributes != null && xmlNode.Attributes[attriName] != null)
            {
                if (AttributeValue.True.Equals(xmlNode.Attributes[attriName].Value))
                {
                    return true;
                }
                else if (AttributeValue.False.Equals(xmlNode.Attributes[attriName].Value))
                {
                    return false;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Starts from the icon's value attribute and lets every Override child that has the
        /// current culture and a value replace it, so the last such override wins. Unlike the other
        /// localised values, these overrides apply whatever the default locale is.
        /// </summary>
        private Controls.Image GetIcon(XmlNode iconNode, string addinDir)
        {
            if (iconNode.Attributes[AttributeName.Value] == null)
            {
                return null;
            }
            string iconPath = iconNode.Attributes[AttributeName.Value].Value;
            if (iconNode.HasChildNodes == true)
            {
                foreach (XmlNode overrideNode in iconNode.ChildNodes)
                {
                    if (overrideNode.Name != ElementName.Override)
                    {
                        continue;
                    }
                    if (GetAttributeToString(overrideNode, AttributeName.Culture) != FrameEngine.ControlEngine.PathManager.CultureName)
                    {
                        continue;
                    }
                    // Image 변경
                    if (overrideNode.Attributes[AttributeName.Value] != null)
                    {
                        iconPath = overrideNode.Attributes[AttributeName.Value].Value;
                    }
                }
            }

            if (iconPath == null)
            {
                return null;
            }

            // A path that does not start with http and ends in .png is joined to the add-in
            // directory and loaded through the image manager, but only if the file exists.
            if (iconPath.StartsWith("http") == false && iconPath.EndsWith(".png"))
            {
                string fullPath = string.Format(@"{0}\{1}", addinDir, iconPath);
                if (File.Exists(fullPath))
                {
                    return FrameEngine.ControlEngine.ImageManager.GetFullPathImage(fullPath);                    
                }
            }
            else if (iconPath.EndsWith(".xaml"))
            {                
                // A .xaml icon is likewise taken from the add-in directory, but it is built
                // directly as a Controls.Image.
                string fullPath = string.Format(@"{0}\{1}", addinDir, iconPath);
                if (File.Exists(fullPath))
                {
                    return new Controls.Image(FrameEngine.ControlEngine, fullPath);
                }
            }
            else
            {
                // Anything else is treated as an absolute URI. A string that does not parse, such
                // as a relative icon.gif, makes the Uri constructor throw, which is caught and
                // gives null.
                try
                {
                    Uri uri = new Uri(iconPath);
                    return FrameEngine.ControlEngine.ImageManager.GetUriImage(uri);
                }
                catch (Exception)
                {
                }
            }
            // Also reached when a local png or xaml file does not exist.
            return null;
        }
    }
}
