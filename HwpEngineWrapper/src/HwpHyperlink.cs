/*
 * Builds and checks hyperlink targets. BuildHwpObjectTree turns a document's outline entries into
 * HyperlinkObjectItem records (name, instance id, level) wrapped in one HyperlinkObjectParent.
 * IsValidHyperlinkPath accepts web addresses, bare bookmarks and existing files, resolving
 * relative paths against the folder of the marker's document and using PathIsValidDriveName to
 * test for a drive prefix.
 */
using std;
using System;
using System.Collections.Generic;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	// Document와 Hyperlink항목이 트리로 구성될 때 Cell에 저장될 단위
    public class HyperlinkObjectItem
    {
        private string Name;
        private int InstanceID;
        private int Level;

        public HyperlinkObjectItem(string name, int instanceID, int level)
        {
            Name = name;
            InstanceID = instanceID;
            Level = level;
        }
        public string GetName()
        {
            return Name;
        }
        public int GetInstanceID()
        {
            return InstanceID;
        }
        public int GetLevel()
        {
            return Level;
        }
    }

    public class HyperlinkObjectParent
    {
        private System.Collections.Generic.List<HyperlinkObjectItem> ObjectItemList;
        /// <summary>
        /// Keeps the given list reference, so later changes the caller makes to that list show
        /// through GetObjectItemList.
        /// </summary>
        public HyperlinkObjectParent(System.Collections.Generic.List<HyperlinkObjectItem> objectItemList)
        {
            ObjectItemList = objectItemList;
        }

        public System.Collections.Generic.List<HyperlinkObjectItem> GetObjectItemList()
        {
            return ObjectItemList;
        }
    }
    
	public class HwpHyperlinkUtil : IDisposable
	{
		public HwpHyperlinkUtil()
		{
		}

        ~HwpHyperlinkUtil()
		{
			Dispose(false);
		}

        /// <summary>
        /// Reads up to the terminating NUL, then returns 1 when there are at least two characters,
        /// the upper-cased first lies in 'A' through '[' and the second is ':'. Example: "c:\a"
        /// gives 'C' and ':' and returns 1, while "1:" and "C" return 0.
        /// </summary>
        unsafe private int PathIsValidDriveName(ushort* pwszDrive)
        {
            ushort* p = pwszDrive;
            while (*p != '\0')
                p++;
            int nLength = (int)(p - pwszDrive);
            if (nLength == 0)
                return 0;
            if (nLength < 2)
                return 0;
            ushort i = compat.towupper(pwszDrive[0]);
            if (i < 'A' || i > '[')
                return 0;
            if (pwszDrive[1] != ':')
                return 0;
            return 1;
        }

        /// <summary>
        /// The document at path (or the marker's document when path is empty) as a tree: one parent
        /// holding the document's headings, each with its id and level.
        /// </summary>
        unsafe public List<HyperlinkObjectParent> BuildHwpObjectTree(HwpMarker marker, string path)
        {
            List<HyperlinkObjectParent> tree = new List<HyperlinkObjectParent>();
            // An explicit path wins; only an empty path with a marker falls back to the marker's
            // document.
            string docPath = string.IsNullOrEmpty(path) && marker != null ? marker.GetDocumentPath() : path;
            List<HyperlinkObjectItem> items = new List<HyperlinkObjectItem>();
            foreach (HwpEngineNative.Outline o in HwpEngine.DocumentOutlines(docPath))
                items.Add(new HyperlinkObjectItem(o.Text, o.Id, o.Level));
            // One parent is added even when the document has no outlines, so callers always get a
            // one-element list.
            tree.Add(new HyperlinkObjectParent(items));
            return tree;
        }

        /// <summary>
        /// 1 when the link target is a web address, or a file path (relative ones from the
        /// marker's document) that starts with a drive name or exists; else 0.
        /// </summary>
        unsafe public int IsValidHyperlinkPath(HwpMarker marker, string szLinkTarget)
        {
            if (string.IsNullOrEmpty(szLinkTarget))
                return 0;
            if (szLinkTarget.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || szLinkTarget.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return 1;
            string target = szLinkTarget;
            // Text from '#' on is a bookmark and is dropped before the file check; "#top" leaves
            // an empty target and counts as valid.
            int hash = target.IndexOf('#');
            if (hash >= 0)
                target = target.Substring(0, hash);
            if (target.Length == 0)
                return 1;
            // Pinning a string gives a NUL-terminated pointer, which PathIsValidDriveName needs to
            // find the end.
            fixed (char* p = target)
            {
                if (PathIsValidDriveName((ushort*)p) == 1 && System.IO.File.Exists(target))
                    return 1;
            }
            string basePath = marker == null ? string.Empty : marker.GetDocumentPath();
            // Example: "img\a.png" with document "D:\docs\r.hwp" becomes "D:\docs\img\a.png";
            // rooted targets, and any target when there is no marker, are checked as they are.
            if (!System.IO.Path.IsPathRooted(target) && basePath.Length > 0)
                target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(basePath), target);
            return System.IO.File.Exists(target) ? 1 : 0;
        }

		[HandleProcessCorruptedStateExceptions()]
		protected virtual void Dispose(bool disposing)
		{
        }

		public void Dispose()
		{
			Dispose(true);
            GC.SuppressFinalize(this);
        }
	}
}
