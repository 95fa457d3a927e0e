using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Reads the manifests of the add-ins installed under PathManager.AddinRootDir, one folder per
    /// add-in holding its manifest file, and answers lookups over them.
    /// </summary>
    internal sealed class AddinManifestManager : IDisposable
    {
        /// <summary>
        /// Manifest file name inside each add-in folder.
        /// </summary>
        public const string ManifestFileName = "manifest.xml";

        private FrameEngine FrameEngine { get; set; }

        private List<AddinManifest> manifests;

        public AddinManifestManager(FrameEngine frameEngine)
        {
            this.FrameEngine = frameEngine;
        }

        /// <summary>
        /// Manifests of the installed add-ins, read on first use. Folders without a readable
        /// manifest are skipped.
        /// </summary>
        public List<AddinManifest> Manifests
        {
            get
            {
                if (this.manifests == null)
                {
                    this.manifests = LoadManifests();
                }

                return this.manifests;
            }
        }

        private List<AddinManifest> LoadManifests()
        {
            List<AddinManifest> list = new List<AddinManifest>();
            string rootDir = this.FrameEngine.ControlEngine.PathManager.AddinRootDir;
            if (string.IsNullOrEmpty(rootDir) || Directory.Exists(rootDir) == false)
            {
                return list;
            }

            AddinManifestLoader loader = new AddinManifestLoader(this.FrameEngine);
            foreach (string addinDir in Directory.GetDirectories(rootDir))
            {
                string manifestPath = Path.Combine(addinDir, ManifestFileName);
                if (File.Exists(manifestPath) == false)
                {
                    continue;
                }

                AddinManifest manifest = loader.Load(manifestPath);
                if (manifest != null)
                {
                    manifest.DirName = Path.GetFileName(addinDir);
                    list.Add(manifest);
                }
            }

            return list;
        }

        /// <summary>
        /// The manifest with that id, or null.
        /// </summary>
        public AddinManifest GetManifest(string addinId)
        {
            return this.Manifests.Find(manifest => manifest.Id == addinId);
        }

        /// <summary>
        /// The context menu nodes with that id, from every manifest that declares one.
        /// </summary>
        public List<XmlNode> GetContextMenuNodes(string id)
        {
            List<XmlNode> nodes = new List<XmlNode>();
            foreach (AddinManifest manifest in this.Manifests)
            {
                XmlNode node = manifest.GetContextMenuNode(id);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }

            return nodes;
        }

        /// <summary>
        /// The menu items that the manifests' AddinMenus declare, loaded as submenu views.
        /// </summary>
        public List<View> GetAddinMenus()
        {
            List<View> menus = new List<View>();
            foreach (AddinManifest manifest in this.Manifests)
            {
                XmlNode menusNode = manifest.GetAddinMenus();
                if (menusNode == null)
                {
                    continue;
                }

                foreach (XmlNode node in menusNode.ChildNodes)
                {
                    if (node.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    View view = this.FrameEngine.UxXmlLoader.LoadView(node, ContainerType.Submenu);
                    if (view != null)
                    {
                        menus.Add(view);
                    }
                }
            }

            return menus;
        }

        /// <summary>
        /// Full path of a reference assembly (file name such as "Foo.dll") that a Dll add-in ships,
        /// or null when no add-in has it.
        /// </summary>
        public string FindReferencedAssemblyPath(string assemblyName)
        {
            foreach (AddinManifest manifest in this.Manifests)
            {
                if (manifest.Type != AddinType.Dll)
                {
                    continue;
                }

                foreach (string reference in manifest.References)
                {
                    if (string.Equals(Path.GetFileName(reference), assemblyName, StringComparison.OrdinalIgnoreCase))
                    {
                        string path = Path.Combine(manifest.GetAddinRootDir(), reference);
                        if (File.Exists(path))
                        {
                            return path;
                        }
                    }
                }
            }

            return null;
        }

        public void Dispose()
        {
            if (this.manifests != null)
            {
                foreach (AddinManifest manifest in this.manifests)
                {
                    manifest.Dispose();
                }

                this.manifests = null;
            }

            this.FrameEngine = null;
        }
    }
}
