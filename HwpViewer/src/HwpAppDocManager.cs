/*
 * Keeps one frame's list of open document proxies and chooses the untitled-document title for new
 * documents. AddNewDoc creates and initializes a proxy through the frame's proxy, titles it, then
 * stores it; RemoveDoc drops a proxy and asks the frame to refresh its document state. The default
 * title is worked out across every viewer frame. Each frame's manager reports the numbers its
 * untitled documents already use through GetEmptyTitleNums, and MakeDefaultDocTitle picks the
 * lowest free one. The untitled base name is read once from the string resources and cached in a
 * static field shared by all managers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using HwpAppModule;
using HwpEngineWrapper;

using Hwp.Updater;


namespace Hwp
{


    public class HwpAppDocManager : IDisposable
    {
        #region 멤버 변수
        private HwpFrame frame;
        /// <summary>
        /// Proxies in insertion order. Count and GetAt index this list directly, so a valid index
        /// runs from 0 to Count - 1.
        /// </summary>
        private List<HwpAppDocProxy> documentList;
        private bool disposed;
        #endregion

        public HwpAppDocManager(HwpFrame frame)
        {
            this.frame = frame;
            documentList = new List<HwpAppDocProxy>();
        }

        #region IDisposable 멤버
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// The disposed guard makes repeated calls do nothing. Only the frame reference is dropped
        /// here; the proxies in documentList are not touched.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                frame = null;
            }

            disposed = true;
        }

        #region documentList 관리
        public HwpAppDocProxy AddNewDoc()
        {
            HwpAppDocProxy proxy = new HwpAppDocProxy(this.frame.FrameProxy);
            proxy.InitAppDoc();
            proxy.CreateDocument();

            // The proxy is titled before it joins the list, so the GetEmptyTitleNums scan run by
            // SetDefaultTitle does not count the new document itself.
            SetDefaultTitle(proxy);
            documentList.Add(proxy);
            return proxy;
        }

        /// <summary>
        /// Stores an existing proxy as it is, without initializing or titling it.
        /// </summary>
        public void AddNewDoc(HwpAppDocProxy doc)
        {
            documentList.Add(doc);
        }

        public void RemoveDoc(HwpAppDocProxy doc)
        {
			// The frame is refreshed after the document leaves the list, so the refresh no longer
			// sees the document.
            documentList.Remove(doc);
			frame.Update(UpdateFlag.Document);
        }
        #endregion

        public string GetDefaultTitle()
        {
            return MakeDefaultDocTitle();
        }

        public void SetDefaultTitle(HwpAppDocProxy doc)
        {
            if (doc == null)
                return;

            doc.SetTitle(MakeDefaultDocTitle());
        }

        /// <summary>
        /// Appends to the caller's list without clearing it and skips numbers already present, so
        /// one list can gather results from every frame.
        /// </summary>
        public void GetEmptyTitleNums(ref List<int> nums)
        {
            foreach (HwpAppDocProxy doc in documentList)
            {
                // Only documents that report themselves countable take part in the numbering.
                if (doc.IsDocCountable())
                {
                    // The extension is stripped first, so a saved file named "N 2" plus an
                    // extension is read as "N 2".
                    string title = Path.GetFileNameWithoutExtension(doc.GetTitle());

                    // IndexOf == 0 is a prefix test: the title must start with the untitled base
                    // name.
                    if (title.IndexOf(GetEmptyDocName()) == 0)
                    {
                        // With base name N: a title "N" gives 1, and "N 3" skips one character
                        // after N and parses "3". A title such as "N 3x" throws FormatException,
                        // and a suffix beyond int range throws OverflowException; both are
                        // swallowed, so that title adds no number.
                        try
                        {
                            int len = GetEmptyDocName().Length;

                            int num = 1;
                            if (title.Length > len + 1)
                            {
                                num = Int32.Parse(title.Substring(len + 1));
                            }

                            if (!nums.Contains(num))
                            {
                                nums.Add(num);
                            }
                        }
                        catch(FormatException)
                        {
                        }
                        catch(OverflowException)
                        {
                        }
                    }
                }
            }
        }

        public int Count
        {
            get { return documentList.Count; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0..Count-1.
        /// </summary>
        public HwpAppDocProxy GetAt(int index)
        {
            return documentList[index];
        }

        /// <summary>
        /// Untitled 문서 제목을 만든다.
        /// </summary>
        /// <returns>Untitled 문서 제목</returns>
        private string MakeDefaultDocTitle()
        {
            // With no registered viewer frame, the title is an empty string instead of a numbered
            // name.
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Count == 0)
            {
                return "";
            }

            List<int> titleNums = new List<int>();

            // Every frame is visited, this manager's own frame included, so numbers are unique
            // across all windows.
            for(int i = 0;i < HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;++i)
            {
                HwpFrame hFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);

                if(hFrame != null)
                    hFrame.DocManager.GetEmptyTitleNums(ref titleNums);
                
            }

            // Finds the lowest missing positive number. Used {3,1,2,5} sorts to 1,2,3,5; positions
            // 0 to 2 match, position 3 expects 4 but holds 5, so the result is 4. A gap-free {1,2}
            // runs off the end and gives 3.
            int newDocNumber = 1;
            if (titleNums.Count > 0)
            {
                titleNums.Sort();
                int num = 0;
                for (; num < titleNums.Count; ++num)
                {
                    if (num + 1 != titleNums[num])
                        break;
                }
                newDocNumber = num + 1;
            }

            // Base name, one space, then the number. This is the shape GetEmptyTitleNums parses
            // back by skipping one character after the base name.
            return GetEmptyDocName() + " " + newDocNumber.ToString();
        }
        /// <summary>
        /// The resource string is loaded on the first call and reused for the life of the process.
        /// </summary>
        public static string GetEmptyDocName()
        {
            if (docName == null)
                docName = HwpApp.StringManager.GetString("IDS_EMPTY_DOC", false);

            return docName;
        }

        #region 멤버 변수
        private static string docName = null;
        #endregion

    }
}
