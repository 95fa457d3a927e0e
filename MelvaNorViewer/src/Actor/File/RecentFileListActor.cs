/*
 * Opens the document of the entry currently selected in the sending recent-file list, passing the
 * entry's read-only flag; any other sender returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.File
{
    class RecentFileListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            //최근에 연 문서 리스트 실행
            RecentFileList recentFileList = args.Sender as RecentFileList;
            if (recentFileList != null)
            {
                RecentFileData data = recentFileList.CurrentFileInfo;
                HslFileManager.Instance.OpenDocument(data.PathName, true, data.IsReadOnly, false, false);

                return true;
            }

            return false;
        }
    }
}
