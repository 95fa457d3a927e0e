/*
 * Maps each dialog or view file name to an Item that records where its content lives: a loose file
 * path, or a resource inside an assembly. The constructor fills the map at once. It runs
 * LoadInternal for the common set and the application set under the default theme, then again
 * under the configured theme if that differs. Each pass reads a Dlg assembly's resources or, when
 * the assembly file is missing, the Dlg and View folders. It then always reads the culture
 * subfolders. Later passes overwrite earlier entries with the same name, so the last match wins.
 */
using System.Collections.Generic;
using Talretec.Controls.Manager;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.IO;
using System.Globalization;

namespace Talretec.Frame.Loader
{
    public sealed class DlgFileMap : System.IDisposable
    {
        /// <summary>
        /// SetFullPath marks an Item as a file (IsDll false) and SetDllPath marks it as an assembly
        /// resource (IsDll true). Check IsDll to choose between GetFullPath and GetStream.
        /// Switching sources does not reset the other source's fields.
        /// </summary>
        public sealed class Item
        {
            public bool IsDll
            {
                get;
                private set;
            }

            private string PathName
            {
                get;
                set;
            }
            private string DllPathName
            {
                get;
                set;
            }
            private string FileName
            {
                get;
                set;
            }

            public string GetFullPath()
            {
                return PathName;
            }

            public void SetFullPath(string pathName)
            {
                IsDll = false;
                PathName = pathName;
            }

            public Stream GetStream()
            {
                // GetStream loads the assembly from its path and looks up FileName in its ".g"
                // resources; any exception from that lookup yields null.
                var assembly = Assembly.LoadFile(DllPathName);
                if (assembly == null)
                {
                    return null;
                }
                // For an assembly named App.UxXml.Dlg, the resource base name is
                // "App.UxXml.Dlg.g".
                var uxXmlGName = assembly.GetName().Name + ".g";
                ResourceManager rm = new ResourceManager(uxXmlGName, assembly);
                try
                {
                    return rm.GetStream(FileName);
                }
                catch (System.Exception)
                {
                    return null;
                }
            }

            public void SetDllPath(string dllPathName, string fileName)
            {
                IsDll = true;
                DllPathName = dllPathName;
                FileName = fileName;
            }
        }

        #region Data Members ...

        private PathManager pathManager;
        
        /// <summary>
        /// Keyed by the bare file name including its extension. The default string comparer makes
        /// keys case-sensitive.
        /// </summary>
        private Dictionary<string, Item> collection;
        #endregion

        #region Properties ...

        public Dictionary<string, Item> Collection
        {
            get { return collection; }
        }
        #endregion

        #region Constructors/Deconstructor ...

        public DlgFileMap(PathManager pathManager)
        {
            this.pathManager = pathManager;

            collection = new Dictionary<string, Item>();
            Load();
        }
        #endregion

        #region IDisposable Members ...

        #region Data Members for IDisposable...
        private bool disposed;
        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposal only drops the PathManager reference and empties the map. The disposed flag
        /// makes any later call return at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                pathManager = null;
                collection.Clear();
            }
            disposed = true;
        }
        #endregion

        #region Methods/Event Handlers ...
        /// <summary>
        /// Returns null for a name that is not in the map. A null fileName makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public Item GetItem(string fileName)
        {
            Item value = null;

            if (collection.TryGetValue(fileName, out value))
            {
                return value;
            }
            return null;
        }
        private void Load()
        {
            // Order matters: common before application, and default theme before configured theme.
            // So application and theme entries replace same-named common or default ones.
            LoadInternal(PathManager.ExeDir + "Talretec.Office.UxXml.Dlg.dll", PathManager.DefaultUxXmlName, "Common");
            LoadInternal(PathManager.ExeDir + pathManager.AppName + ".UxXml.Dlg.dll", PathManager.DefaultUxXmlName, pathManager.AppName);
            if (PathManager.DefaultUxXmlName != pathManager.UxXmlName)
            {
                LoadInternal(PathManager.ExeDir + "Talretec.Office.UxXml.Dlg.dll", pathManager.UxXmlName, "Common");
                LoadInternal(PathManager.ExeDir + pathManager.AppName + ".UxXml.Dlg.dll", pathManager.UxXmlName, pathManager.AppName);
            }
        }

        private void LoadInternal(string dllPathName,string uxXmlThemeName,string appName)
        {
            string[] paths = null;

            // Parts are joined with backslashes and UxXmlDir is prefixed directly, so it must
            // already end with a separator.
            string dialogPath = pathManager.UxXmlDir + uxXmlThemeName + "\\" + appName + "\\Dlg";
            string viewPath = pathManager.UxXmlDir + uxXmlThemeName + "\\" + appName + "\\View";
            // If the assembly exists, the loose Dlg and View folders for this theme and app are
            // skipped, but the culture folders below are still read.
            if(File.Exists(dllPathName))
            {
                Merge(dllPathName);
            }
            else
            {
                if (Directory.Exists(dialogPath))
                {
                    paths = Directory.GetFiles(dialogPath);
                    Merge(paths);
                }

                if (Directory.Exists(viewPath))
                {
                    paths = Directory.GetFiles(viewPath);
                    Merge(paths);
                }
            }
            dialogPath = dialogPath + "\\" + pathManager.CultureName;

            if (Directory.Exists(dialogPath))
            {
                paths = Directory.GetFiles(dialogPath);
                Merge(paths);
            }

            viewPath = viewPath + "\\" + pathManager.CultureName;

            if (Directory.Exists(viewPath))
            {
                paths = Directory.GetFiles(viewPath);
                Merge(paths);
            }
            
        }

        /// <summary>
        /// Both branches repoint existing names and add new ones. The empty-map branch relies on
        /// one directory listing having unique file names, since Add throws on duplicates.
        /// </summary>
        private void Merge(string[] paths)
        {
            Item item;

            if (collection.Count == 0)
            {
                foreach (string path in paths)
                {
                    item = new Item();
                    item.SetFullPath(path);

                    collection.Add(System.IO.Path.GetFileName(path), item);
                }
                return;
            }
            string fileName;
            Item itemNew;
            foreach (string path in paths)
            {
                fileName = System.IO.Path.GetFileName(path);

                if (collection.ContainsKey(fileName))
                {
                    // The existing Item is mutated in place, so an entry that pointed into an
                    // assembly becomes a file entry.
                    collection[fileName].SetFullPath(path);
                    continue;
                }

                itemNew = new Item();
                itemNew.SetFullPath(path);
                collection.Add(fileName, itemNew);

            }
        }

        private void Merge(string dllPathName)
        {
            var assembly = Assembly.LoadFile(dllPathName);
            var uxXmlGName = assembly.GetName().Name + ".g";
            ResourceManager rm = new ResourceManager(uxXmlGName, assembly);
            // The resource set is taken for CurrentCulture with tryParents true, so missing
            // cultures fall back to parents. Each key replaces any same-named entry with a new
            // assembly Item.
            using (ResourceSet rs = rm.GetResourceSet(CultureInfo.CurrentCulture, true, true))
            {
                string fileName;
                Item value;
                foreach (DictionaryEntry entry in rs)
                {
                    fileName = entry.Key.ToString();
                    value = new Item();
                    value.SetDllPath(dllPathName, fileName);
                    if (collection.ContainsKey(fileName))
                    {
                        collection[fileName] = value;
                    }
                    else
                    {
                        collection.Add(fileName, value);
                    }
                }
            }
        }
        #endregion
    }
}
