/*
 * Builds, for one image category, a map from an image's file name or resource key to the file path
 * or pack URI it should load from, and answers lookups from that map. The constructor fills the
 * map once. For the Default category under the ko-KR culture it first tries a saved map file, and
 * if that fails it runs Load, which then writes the file. Every other case runs Load directly.
 * Load merges sources from lowest to highest priority, and Merge lets a later source overwrite an
 * earlier entry with the same file name, so the order of calls inside Load is the override order.
 * All instances share one static StringBuilder for building paths.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Text;
using System.Globalization;

using Talretec.Util;

namespace Talretec.Controls.Manager
{
	internal class ImagePathMap : IDisposable
	{
		/// <summary>
		/// Shared by every instance and by the static GetRtlPath; each use clears it first, so its
		/// content holds only until the next path is built.
		/// </summary>
		static StringBuilder targetSB;

		private bool disposed;
		private ImageCategory category;
		private PathManager pathManager;
		/// <summary>
		/// Keys are bare file names or resource keys, and values are file paths or pack URIs.
		/// Lookups use the default string comparer, so they are case-sensitive.
		/// </summary>
		private Dictionary<string, String> collection;

		#region Constructor

		static ImagePathMap()
		{
			targetSB = new StringBuilder();
		}

		public ImagePathMap(ImageCategory category, PathManager pathManager)
		{
			this.category = category;
			this.pathManager = pathManager;
			collection = new Dictionary<string, string>();

			// Load 속도 개선을 위해 Image경로 파일을 읽어들이도록 수정함.

			ProfileUtil.Begin("load");

			// The saved map file is used only for this one category and culture; for any other
			// pair, the resources and directories are scanned on every construction.
			if (category == ImageCategory.Default && "ko-KR" == pathManager.CultureName)
			{
				if (ReadFile() == false)
				{
					Load();
				}
			}
			else
			{
				Load();
			}
			ProfileUtil.End("load");
		}

		#endregion

		#region Dispose

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed) return;

			if (disposing)
			{
				pathManager = null;
				// After disposal the map is empty, so every GetFullPath call returns null.
				collection.Clear();
			}

			disposed = true;
		}
	
		#endregion

		#region Get Method

		/// <summary>
		/// Returns null when no source supplied the name; a null fileName makes the dictionary
		/// throw ArgumentNullException.
		/// </summary>
		public string GetFullPath(string fileName)
		{
			string fullPath = null;
			if (collection.TryGetValue(fileName, out fullPath))
			{
				return fullPath;
			}

			return null;
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Returns true only when the map file exists and every line was read. A missing file
		/// returns false without touching the map. Any exception clears whatever was already added,
		/// so Load starts from an empty map.
		/// </summary>
		private bool ReadFile()
		{
			targetSB.Clear();

            targetSB.AppendFormat(this.pathManager.ImageMapPath);

			String imageMapPath =  targetSB.ToString();

			try
			{
				if (File.Exists(imageMapPath))
				{
					FileStream fs = new FileStream(imageMapPath, FileMode.Open, FileAccess.Read, FileShare.Read);

					StreamReader sr = new StreamReader(fs, Encoding.UTF8);
					while (!sr.EndOfStream)
					{
						// Each line is "name?path"; a duplicate name or a line without '?' throws,
						// and the map read so far is discarded before Load runs.
						string[] impageMap = sr.ReadLine().Split('?');
						collection.Add(impageMap[0], impageMap[1]);
					}

					sr.Close();
					fs.Close();

					return true;
				}
			}
			catch
			{
				collection.Clear();
				return false;
			}

			return false;
		}

		/// <summary>
		/// Saves the map as one "name?path" line per entry, the format ReadFile parses.
		/// FileMode.CreateNew fails when the file already exists, and the catch then returns, so an
		/// existing map file is left as it is.
		/// </summary>
		private void WriteFile()
		{
			try
			{
				FileStream fs = new FileStream(this.pathManager.ImageMapPath, FileMode.CreateNew);

				using (StreamWriter sw = new StreamWriter(fs))
				{
					foreach (var key in collection.Keys)
					{
						string temp;
						collection.TryGetValue(key, out temp);
						sw.WriteLine(String.Format("{0}?{1}", key, temp));
					}

					sw.Close();
				}
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// Sources are merged in this order, each overriding those before it. For Default: the
		/// common resource assembly's images, then the default UX folder's Common, Common\RTL and
		/// Common\&lt;culture&gt; directories. Next, for Default and Help: either the app's image
		/// assembly (Default only, when its DLL exists) or the default UX folder's app directory,
		/// followed by its RTL and &lt;culture&gt; subdirectories. Then, if a custom UX name is
		/// set, its Common and app directories, each with RTL and &lt;culture&gt; subdirectories.
		/// The Skin category uses the skin paths instead.
		/// </summary>
		private void Load()
		{
			bool isRtl = PathManager.IsRtlCulture(pathManager.CultureName);

			// Resource
			if (this.category == ImageCategory.Default || this.category == ImageCategory.Help)
			{
				// Help images live under HelpImage and all others under Image. The Help category
				// skips both resource assemblies and the default UX folder's Common directories,
				// and starts from the default UX folder's app directory.
				string dirName = "Image";
				if (this.category == ImageCategory.Help)
				{
					dirName = "HelpImage";
				}
                
                if (this.category == ImageCategory.Default)
                {
                    targetSB.Clear();

                    // The ".g" resource set is where WPF keeps an assembly's compiled resources.
                    // Each key becomes a pack URI into that assembly, so the image loads from the
                    // DLL rather than from disk. Add is safe here because the map starts empty and
                    // resource keys are distinct.
                    Assembly asm = Assembly.LoadFile(PathManager.ExeDir + pathManager.CommonResourcePrefix + ".Image.dll");  //Dll fileName을 변경할때 수정 할 것.ex) Talretec.Office.Image.dll
                    string rsrcName = asm.GetName().Name + ".g";
                    ResourceManager _rm = new ResourceManager(rsrcName, asm);
                    // With createIfNotExists and tryParents both true, the lookup falls back
                    // through parent cultures when the current culture has no satellite set.
                    using (var _rsrc = _rm.GetResourceSet(CultureInfo.CurrentCulture, true, true))
                    {
                        foreach (System.Collections.DictionaryEntry res in _rsrc)
                        {
                            // Make Key
                            string key = res.Key.ToString();

                            // Add string to Collection
                            collection.Add(key, "pack://application:,,,/" + pathManager.CommonResourcePrefix + ".Image;component/" + key);
                        }
                    }

                    // Directory images merged here override an embedded resource that has the same
                    // name.
                    ReadImagePath(isRtl, dirName);
                }

                {
                    string asmName = pathManager.AppName + ".Image";
                    string dllPath = PathManager.ExeDir + asmName + ".dll";
                    string targetPath;

                    // When the app's own image assembly exists, its resources replace same-named
                    // entries and the default UX folder's app directory is not scanned. The RTL
                    // and culture directories below are still merged after it.
                    if (this.category == ImageCategory.Default && File.Exists(dllPath))
                    {
                        string prefix = "pack://application:,,,/" + asmName + ";component/";

                        Assembly asm = Assembly.LoadFile(dllPath);
                        string rsrcName = asm.GetName().Name + ".g";
                        ResourceManager _rm = new ResourceManager(rsrcName, asm);

                        using (var _rsrc = _rm.GetResourceSet(CultureInfo.CurrentCulture, true, true))
                        {
                            foreach (System.Collections.DictionaryEntry res in _rsrc)
                            {
                                // Make Key
                                string key = res.Key.ToString();

                                // Add string to Collection
                                if (collection.ContainsKey(key))
                                {
                                    collection[key] = prefix + key;
                                }
                                else
                                {
                                    collection.Add(key, prefix + key);
                                }

                            }
                        }
                    }
                    else
                    {
                        targetSB.Clear();
                        targetSB.AppendFormat("{0}{1}\\{2}\\{3}",
                            pathManager.UxXmlDir, PathManager.DefaultUxXmlName, pathManager.AppName, dirName);

                        targetPath = targetSB.ToString();

                        if (Directory.Exists(targetPath))
                        {
                            string[] mergePaths = Directory.GetFiles(targetPath);
                            this.Merge(mergePaths);
                        }
                    }

                    // RTL comes before culture, so a file in the culture directory wins over a
                    // file with the same name in RTL.
                    if (isRtl)
                    {
                        targetSB.Clear();
                        targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}",
                            pathManager.UxXmlDir, PathManager.DefaultUxXmlName, pathManager.AppName, dirName, "RTL");

                        targetPath = targetSB.ToString();

                        if (Directory.Exists(targetPath))
                        {
                            string[] mergePaths = Directory.GetFiles(targetPath);
                            this.Merge(mergePaths);
                        }
                    }

                    targetSB.Clear();
                    targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}",
                        pathManager.UxXmlDir, PathManager.DefaultUxXmlName, pathManager.AppName, dirName, pathManager.CultureName);

                    targetPath = targetSB.ToString();

                    if (Directory.Exists(targetPath))
                    {
                        string[] mergePaths = Directory.GetFiles(targetPath);
                        this.Merge(mergePaths);
                    }

                    // Only a custom UX name adds these six further directories. They come last, so
                    // they win over every default source.
                    if (PathManager.DefaultUxXmlName != this.pathManager.UxXmlName)
                    {
                        targetSB.Clear();
                        targetSB.AppendFormat("{0}{1}\\Common\\{2}",
                            this.pathManager.UxXmlDir, this.pathManager.UxXmlName, dirName);

                        targetPath = targetSB.ToString();

                        if (Directory.Exists(targetPath))
                        {
                            string[] mergePaths = Directory.GetFiles(targetPath);
                            this.Merge(mergePaths);
                        }

                        if (isRtl)
                        {
                            targetSB.Clear();
                            targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}",
                                this.pathManager.UxXmlDir, this.pathManager.UxXmlName, dirName, "RTL");

                            targetPath = targetSB.ToString();

                            if (Directory.Exists(targetPath))
                            {
                                string[] mergePaths = Directory.GetFiles(targetPath);
                                this.Merge(mergePaths);
                            }
                        }

                        targetSB.Clear();
                        targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}",
                            this.pathManager.UxXmlDir, this.pathManager.UxXmlName, dirName, this.pathManager.CultureName);

                        targetPath = targetSB.ToString();

                        if (Directory.Exists(targetPath))
                        {
                            string[] mergePaths = Directory.GetFiles(targetPath);
                            this.Merge(mergePaths);
                        }

                        targetSB.Clear();
                        targetSB.AppendFormat("{0}{1}\\{2}\\{3}",
                            this.pathManager.UxXmlDir, this.pathManager.UxXmlName, this.pathManager.AppName, dirName);

                        targetPath = targetSB.ToString();

                        if (Directory.Exists(targetPath))
                        {
                            string[] mergePaths = Directory.GetFiles(targetPath);
                            this.Merge(mergePaths);
                        }

                        if (isRtl)
                        {
                            targetSB.Clear();
                            targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}",
                                this.pathManager.UxXmlDir, this.pathManager.UxXmlName, this.pathManager.AppName, dirName, "RTL");

                            targetPath = targetSB.ToString();

                            if (Directory.Exists(targetPath))
                            {
                                string[] mergePaths = Directory.GetFiles(targetPath);
                                this.Merge(mergePaths);
                            }
                        }

                        targetSB.Clear();
                        targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}",
                            this.pathManager.UxXmlDir, this.pathManager.UxXmlName, this.pathManager.AppName, dirName, this.pathManager.CultureName);

                        targetPath = targetSB.ToString();

                        if (Directory.Exists(targetPath))
                        {
                            string[] mergePaths = Directory.GetFiles(targetPath);
                            this.Merge(mergePaths);
                        }
                    }
                }
			}
			else
			{
                // Skin images come from the default skin directory and its RTL and <culture>
                // subdirectories, then the current skin directory with its own RTL and <culture>
                // subdirectories, and finally the toolbox image directory, which overrides all the
                // others.
                String targetPath = this.pathManager.DefaultSkinImagePath;

                if (Directory.Exists(targetPath))
                {
                    string[] mergePaths = Directory.GetFiles(targetPath);
                    this.Merge(mergePaths);
                }

                if (isRtl)
                {
                    targetSB.Clear();
                    targetSB.AppendFormat("{0}{1}",
                        this.pathManager.DefaultSkinImagePath, "\\RTL");

                    targetPath = targetSB.ToString();

                    if (Directory.Exists(targetPath))
                    {
                        string[] mergePaths = Directory.GetFiles(targetPath);
                        this.Merge(mergePaths);
                    }
                }

                targetSB.Clear();
                targetSB.AppendFormat("{0}{1}{2}",
                    this.pathManager.DefaultSkinImagePath, "\\", this.pathManager.CultureName);

                targetPath = targetSB.ToString();

                if (Directory.Exists(targetPath))
                {
                    string[] mergePaths = Directory.GetFiles(targetPath);
                    this.Merge(mergePaths);
                }

				// Only the current skin root is guarded. Its RTL and culture subdirectories below
				// are merged even when it equals the default skin path, which merges the same
				// files again with the same result.
				if (this.pathManager.DefaultSkinImagePath != this.pathManager.SkinImagePath)
				{
                    targetPath = this.pathManager.SkinImagePath;

                    if (Directory.Exists(targetPath))
                    {
						string[] mergePaths = Directory.GetFiles(targetPath);
						this.Merge(mergePaths);
					}
				}

				if (isRtl)
				{
                    targetSB.Clear();
                    targetSB.AppendFormat("{0}{1}",
                        this.pathManager.SkinImagePath, "\\RTL");

                    targetPath = targetSB.ToString();

					if (Directory.Exists(targetPath))
					{
						string[] mergePaths = Directory.GetFiles(targetPath);
						this.Merge(mergePaths);
					}
				}

                targetSB.Clear();
                targetSB.AppendFormat("{0}{1}{2}",
                    this.pathManager.SkinImagePath, "\\", this.pathManager.CultureName);

                targetPath = targetSB.ToString();

                if (Directory.Exists(targetPath))
				{
					string[] mergePaths = Directory.GetFiles(targetPath);
					this.Merge(mergePaths);
				}

                targetPath = this.pathManager.SkinToolBoxImagePath;

                if (Directory.Exists(targetPath))
				{
					string[] mergePaths = Directory.GetFiles(targetPath);
					this.Merge(mergePaths);
				}
			}

			// Writes the map file that ReadFile reads on the next construction for this category
			// and culture.
			if (this.category == ImageCategory.Default &&
				"ko-KR" == this.pathManager.CultureName)
			{
				WriteFile();
			}

		}

		/// <summary>
		/// Merges the files directly inside the directory named by pathSB and skips a directory
		/// that does not exist. Directory.GetFiles without a search option lists only the top
		/// level, so subdirectories are not included.
		/// </summary>
		public void MergePaths(StringBuilder pathSB)
		{
			String targetPath = pathSB.ToString();

			if (Directory.Exists(targetPath))
			{
				string[] mergePaths = Directory.GetFiles(targetPath);
				this.Merge(mergePaths);
			}
		}

		/// <summary>
		/// Merges the default UX folder's Common image directory, then its RTL subdirectory when
		/// isRtl is set, then its culture subdirectory, each overriding the one before.
		/// </summary>
		public void ReadImagePath(bool isRtl, string dirName)
		{
			// Common
			targetSB.Clear();
			targetSB.AppendFormat("{0}{1}\\Common\\{2}",
				this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName);

			MergePaths(targetSB);

			if (isRtl)
			{
				targetSB.Clear();
				targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}",
					this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName, "RTL");

				MergePaths(targetSB);
			}

			targetSB.Clear();
			targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}",
				this.pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName, this.pathManager.CultureName);

			MergePaths(targetSB);
		}

		/// <summary>
		/// Returns the first existing RTL copy of fileName among four candidate locations, or null
		/// if none exists. The two custom UX candidates are tried only when the UX name differs
		/// from the default. Unlike the map, this checks the disk on every call.
		/// </summary>
		public static string GetRtlPath(PathManager pathManager, string fileName)
		{
			//우선 순위
			//1. pathManager.UxXmlDir / pathManager.UxXmlName / pathManager.AppName / {0} / {1}
			//2. pathManager.UxXmlDir / pathManager.UxXmlName / Common / {0} / {1}
			//3. pathManager.UxXmlDir / DefaultUxXmlName / pathManager.AppName / {0} / {1}
			//4. pathManager.UxXmlDir / DefaultUxXmlName / Common / {0} / {1}

			string path = null;
			string dirName = "Image";

			if (PathManager.DefaultUxXmlName != pathManager.UxXmlName)
			{
				targetSB.Clear();
				// The file name is joined with '/' while the folders use '\\'; Windows path APIs
				// accept both.
				targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}/{5}",
					pathManager.UxXmlDir, pathManager.UxXmlName, pathManager.AppName, dirName, "RTL", fileName);

				path = targetSB.ToString();
				if (File.Exists(path))
				{
					return path;
				}

				targetSB.Clear();
				targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}/{4}",
					pathManager.UxXmlDir, pathManager.UxXmlName, dirName, "RTL", fileName);
				
				path = targetSB.ToString();
				if (File.Exists(path))
				{
					return path;
				}
			}

			targetSB.Clear();
			targetSB.AppendFormat("{0}{1}\\{2}\\{3}\\{4}/{5}",
				pathManager.UxXmlDir, PathManager.DefaultUxXmlName, pathManager.AppName, dirName, "RTL", fileName);

			path = targetSB.ToString();
			if (File.Exists(path))
			{
				return path;
			}

			targetSB.Clear();
			targetSB.AppendFormat("{0}{1}\\Common\\{2}\\{3}/{4}",
				pathManager.UxXmlDir, PathManager.DefaultUxXmlName, dirName, "RTL", fileName);
			
			path = targetSB.ToString();
			if (File.Exists(path))
			{
				return path;
			}

			return null;
		}

		/// <summary>
		/// Called only when the map is empty. One directory listing has distinct file names, so Add
		/// meets no duplicate key.
		/// </summary>
		private void Add(string[] paths)
		{
			foreach (String str in paths)
			{
				string fileName = Path.GetFileName(str);

				collection.Add(fileName, str);
			}
		}

		private void Merge(string[] paths)
		{
			// An empty map has nothing to override, so plain Add is enough.
			if (this.collection.Count == 0)
			{
				this.Add(paths);
				return;
			}

			foreach (String str in paths)
			{
				string fileName = Path.GetFileName(str);

				if (collection.ContainsKey(fileName))
				{
					collection[fileName] = str;
				}
				else
				{
					collection.Add(fileName, str);
				}
			}
		}

		#endregion

	}
}
