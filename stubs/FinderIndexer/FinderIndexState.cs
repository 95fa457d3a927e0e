// Stand-in for the native document indexer's own data: the files and folders found under the
// indexed folders, kept in memory and in a plain text index file in the user's folder, the
// indexing thread that fills it, and the result lists of the last search.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace FinderIndexer
{
    public sealed class FinderIndexState
    {
        public const int WM_PROGRESS_CHANGED = 0x0464;
        public const int WM_CURPATH_CHANGED = 0x0465;
        public const int WM_INDEXING_COMPLETED = 0x0466;
        public const int WM_PROGRESS_RANGE_SET = 0x0467;
        public const int WM_COUNTRESULT_COMPLETED = 0x0468;

        const int TotalList = 0, DocList = 1, FileList = 2, FolderList = 3;
        const int PreviewLength = 4000;
        const int MaxEntries = 200000;

        /// <summary>Documents whose text the indexer reads.</summary>
        static readonly string[] TextExtensions = { ".txt", ".csv", ".xml", ".htm", ".html", ".md", ".log", ".json", ".ini" };

        public sealed class Entry
        {
            public string Path;
            public string Root;
            public bool IsFolder;
            public long Size;
            public DateTime Modified;
        }

        sealed class Result
        {
            public Entry Entry;
            public string Tooltip;
        }

        readonly object sync = new object();
        List<Entry> entries = new List<Entry>();
        HashSet<string> roots = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly List<Result>[] results = { new List<Result>(), new List<Result>(), new List<Result>(), new List<Result>() };
        readonly List<IntPtr> strings = new List<IntPtr>();
        Thread indexThread;
        Thread resultThread;
        volatile bool stopRequested;
        volatile string indexingPath;

        public IntPtr FrameworkSite { get; set; }
        public string UserFolder { get; private set; }
        public int SearchTab { get; private set; }
        string IndexFile => UserFolder == null ? null : System.IO.Path.Combine(UserFolder, "finder_index.txt");

        public bool IsIndexing => indexThread != null && indexThread.IsAlive;
        public bool IsResultThreadOn => resultThread != null && resultThread.IsAlive;
        public string IndexingPath => indexingPath;

        [DllImport("user32.dll", EntryPoint = "PostMessageW")]
        static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        static void Post(IntPtr hwnd, int msg, int wParam)
        {
            if (hwnd != IntPtr.Zero)
                PostMessage(hwnd, (uint)msg, new IntPtr(wParam), IntPtr.Zero);
        }

        /// <summary>The index folder in the user's application data; false when it cannot be made.</summary>
        public bool CheckUserFolder()
        {
            try
            {
                string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TALRETEC", "TalretecFinder", "Index");
                Directory.CreateDirectory(folder);
                UserFolder = folder;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Loads the index file; a missing file is an empty index.</summary>
        public bool Load()
        {
            if (IndexFile == null)
                return false;
            var loaded = new List<Entry>();
            var loadedRoots = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(IndexFile))
            {
                try
                {
                    foreach (string line in File.ReadAllLines(IndexFile, Encoding.UTF8))
                    {
                        string[] cells = line.Split('\t');
                        if (cells.Length == 2 && cells[0] == "R")
                            loadedRoots.Add(cells[1]);
                        else if (cells.Length == 5)
                            loaded.Add(new Entry
                            {
                                IsFolder = cells[0] == "D",
                                Size = long.Parse(cells[1], CultureInfo.InvariantCulture),
                                Modified = new DateTime(long.Parse(cells[2], CultureInfo.InvariantCulture)),
                                Root = cells[3],
                                Path = cells[4],
                            });
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            lock (sync)
            {
                entries = loaded;
                roots = loadedRoots;
            }
            return true;
        }

        void Save()
        {
            if (IndexFile == null)
                return;
            var text = new StringBuilder();
            lock (sync)
            {
                foreach (string root in roots)
                    text.Append("R\t").Append(root).Append('\n');
                foreach (Entry e in entries)
                    text.Append(e.IsFolder ? "D" : "F").Append('\t')
                        .Append(e.Size.ToString(CultureInfo.InvariantCulture)).Append('\t')
                        .Append(e.Modified.Ticks.ToString(CultureInfo.InvariantCulture)).Append('\t')
                        .Append(e.Root).Append('\t').Append(e.Path).Append('\n');
            }
            File.WriteAllText(IndexFile, text.ToString(), Encoding.UTF8);
        }

        /// <summary>Empties the index and deletes its file.</summary>
        public bool Flush()
        {
            if (IsIndexing)
                return false;
            lock (sync)
            {
                entries = new List<Entry>();
                roots.Clear();
                foreach (List<Result> list in results)
                    list.Clear();
            }
            try
            {
                if (IndexFile != null && File.Exists(IndexFile))
                    File.Delete(IndexFile);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public bool IsIndexedFolder(string folder)
        {
            lock (sync)
                return roots.Contains(folder);
        }

        /// <summary>
        /// Indexes the folders on a thread of its own and keeps only them: the entries of a folder
        /// no longer given are dropped. Posts the range, each folder entered, the progress and the
        /// end (wParam 1 when done, 0 when stopped) to the window.
        /// </summary>
        public bool StartIndexing(string[] folders, IntPtr hwnd)
        {
            if (IsIndexing || folders == null)
                return false;
            stopRequested = false;
            indexThread = new Thread(() => Index(folders, hwnd)) { IsBackground = true, Name = "FinderIndexer" };
            indexThread.Start();
            return true;
        }

        void Index(string[] folders, IntPtr hwnd)
        {
            var dirs = new List<KeyValuePair<string, string>>();
            foreach (string folder in folders)
            {
                if (!Directory.Exists(folder))
                    continue;
                dirs.Add(new KeyValuePair<string, string>(folder, folder));
                foreach (string dir in SafeDirectories(folder))
                    dirs.Add(new KeyValuePair<string, string>(folder, dir));
            }
            Post(hwnd, WM_PROGRESS_RANGE_SET, dirs.Count);

            var found = new List<Entry>();
            int done = 0;
            foreach (KeyValuePair<string, string> dir in dirs)
            {
                if (stopRequested)
                    break;
                indexingPath = dir.Value;
                Post(hwnd, WM_CURPATH_CHANGED, done);
                try
                {
                    var info = new DirectoryInfo(dir.Value);
                    if (dir.Value != dir.Key)
                        found.Add(new Entry { Path = info.FullName, Root = dir.Key, IsFolder = true, Modified = info.LastWriteTime });
                    foreach (FileInfo file in info.GetFiles())
                    {
                        if (found.Count >= MaxEntries)
                            break;
                        found.Add(new Entry { Path = file.FullName, Root = dir.Key, Size = file.Length, Modified = file.LastWriteTime });
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                }
                Post(hwnd, WM_PROGRESS_CHANGED, ++done);
            }

            bool completed = !stopRequested;
            if (completed)
            {
                lock (sync)
                {
                    entries = found;
                    roots = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string folder in folders)
                        roots.Add(folder);
                }
                try
                {
                    Save();
                }
                catch (IOException)
                {
                }
            }
            indexingPath = null;
            Post(hwnd, WM_INDEXING_COMPLETED, completed ? 1 : 0);
        }

        static IEnumerable<string> SafeDirectories(string folder)
        {
            var pending = new Stack<string>();
            pending.Push(folder);
            while (pending.Count > 0)
            {
                string[] children;
                try
                {
                    children = Directory.GetDirectories(pending.Pop());
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    continue;
                }
                foreach (string child in children)
                {
                    yield return child;
                    pending.Push(child);
                }
            }
        }

        public void StopIndexing()
        {
            stopRequested = true;
            Thread thread = indexThread;
            if (thread != null)
                thread.Join();
        }

        /// <summary>
        /// Fills the four result lists on the result thread (total, documents by their text, files
        /// and folders by name) and posts the end to the window.
        /// </summary>
        public void Search(string keyword, int tab, IntPtr hwnd)
        {
            WaitResults();
            SearchTab = tab;
            foreach (List<Result> list in results)
                list.Clear();
            FreeStrings();
            if (string.IsNullOrEmpty(keyword))
                return;
            resultThread = new Thread(() => Match(keyword, hwnd)) { IsBackground = true, Name = "FinderResult" };
            resultThread.Start();
        }

        void Match(string keyword, IntPtr hwnd)
        {
            List<Entry> snapshot;
            lock (sync)
                snapshot = new List<Entry>(entries);

            foreach (Entry e in snapshot)
            {
                string name = System.IO.Path.GetFileName(e.Path);
                bool nameMatch = name.IndexOf(keyword, StringComparison.CurrentCultureIgnoreCase) >= 0;
                string snippet = e.IsFolder ? null : Snippet(e.Path, keyword);
                if (snippet != null)
                    results[DocList].Add(new Result { Entry = e, Tooltip = snippet });
                if (nameMatch)
                    results[e.IsFolder ? FolderList : FileList].Add(new Result { Entry = e });
                if (snippet != null || nameMatch)
                    results[TotalList].Add(new Result { Entry = e, Tooltip = snippet ?? e.Path });
            }
            Post(hwnd, WM_COUNTRESULT_COMPLETED, results[TotalList].Count);
        }

        static bool IsTextDocument(string path)
        {
            return Array.IndexOf(TextExtensions, System.IO.Path.GetExtension(path).ToLowerInvariant()) >= 0;
        }

        static string ReadText(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>The line of a text document that holds the keyword; null when it has none.</summary>
        static string Snippet(string path, string keyword)
        {
            if (!IsTextDocument(path))
                return null;
            string text = ReadText(path);
            if (text == null)
                return null;
            int at = text.IndexOf(keyword, StringComparison.CurrentCultureIgnoreCase);
            if (at < 0)
                return null;
            int start = text.LastIndexOf('\n', at) + 1;
            int end = text.IndexOf('\n', at);
            return text.Substring(start, (end < 0 ? text.Length : end) - start).Trim();
        }

        void WaitResults()
        {
            Thread thread = resultThread;
            if (thread != null)
                thread.Join();
        }

        public int GetResultCount(int list)
        {
            WaitResults();
            return list >= 0 && list < results.Length ? results[list].Count : 0;
        }

        public unsafe bool GetResultItem(int list, int index, FinderResultItem* item)
        {
            if (index < 0 || index >= GetResultCount(list))
                return false;
            Result r = results[list][index];
            string name = System.IO.Path.GetFileName(r.Entry.Path);
            item->name = Str(name);
            item->size = Str(r.Entry.IsFolder ? "" : FormatSize(r.Entry.Size));
            item->format = Str(r.Entry.IsFolder ? "Folder" : System.IO.Path.GetExtension(name).TrimStart('.').ToUpperInvariant());
            item->author = Str("");
            item->tooltip = Str(r.Tooltip);
            item->path = Str(r.Entry.Path);
            item->modifiedDate = Str(r.Entry.Modified.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
            item->hBitmap = IntPtr.Zero;
            return true;
        }

        /// <summary>The start of a found text document; empty for any other entry.</summary>
        public unsafe ushort* GetPreview(int list, int index)
        {
            if (index < 0 || index >= GetResultCount(list))
                return null;
            Entry e = results[list][index].Entry;
            string text = e.IsFolder || !IsTextDocument(e.Path) ? null : ReadText(e.Path);
            if (text == null)
                return Str("");
            return Str(text.Length > PreviewLength ? text.Substring(0, PreviewLength) : text);
        }

        static string FormatSize(long size)
        {
            return ((size + 1023) / 1024).ToString("N0", CultureInfo.InvariantCulture) + " KB";
        }

        unsafe ushort* Str(string text)
        {
            if (text == null)
                return null;
            IntPtr p = Marshal.StringToHGlobalUni(text);
            lock (strings)
                strings.Add(p);
            return (ushort*)p;
        }

        void FreeStrings()
        {
            lock (strings)
            {
                foreach (IntPtr p in strings)
                    Marshal.FreeHGlobal(p);
                strings.Clear();
            }
        }

        public void Close()
        {
            StopIndexing();
            WaitResults();
            FreeStrings();
        }
    }
}
