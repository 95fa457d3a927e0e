/*
 * Fills the window list dialog with open document frames and activates the one the user picks.
 * GetWindowList walks the frame manager's sorted frames, matches each one to an application frame
 * and keys it by full document name, or by title when that name is empty. OnOK turns off
 * auto-activation, lets the base accept, then turns the chosen item back into a name and activates
 * the frames that match it.
 */
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;

using Hcl;

namespace Hcl.Dialog
{
	public class WindowListDlg : CommonWindowListDlg
    {
        public WindowListDlg(Engine engine)
            : base(engine, "common_windowlist_dlg.xml")
        {
        }

        protected override WindowList GetWindowList()
        {
            WindowList winList = WindowList.Create(Engine);
            winList.Clear();

            List<FrameWindow> frmList = HclApp.FrameManager.GetSortedFrames();
            // Document names are dictionary keys; only the first frame reporting a name is listed.
            Dictionary<string, FrameWindow> docList = new Dictionary<string, FrameWindow>();

            HclFrame curFrm = null;
            foreach (FrameWindow frmWnd in frmList)
            {
                // The inner loop finds the application frame whose FrameWindow equals the current
                // sorted entry, so the list follows the sorted order.
                for (int i = 0, cnt = HclApp.Instance.GetFrameCount(); i < cnt; i++)
                {
                    curFrm = HclApp.Instance.GetAt(i);
                    if (curFrm.FrameWindow.Equals(frmWnd))
                    {
                        string globalName = curFrm.GetDocumentFullName();
                        string name = string.IsNullOrEmpty(globalName) ? curFrm.GetDocumentTitle() : globalName;

                        if (null != name && !docList.ContainsKey(name))
                            docList.Add(name, frmWnd);
                    }
                }
            }
            winList.SetWindowList(docList, false);

            return winList;
        }

        protected override void OnOK()
        {
            // Auto-activation is switched off before the base accepts and the chosen frame is
            // activated below.
            HclApp.FrameManager.IsEnabledAutoActivate = false;
            base.OnOK();

            // 문서창 활성화
            if (list.SelectedIndex < windowList.Children.Count)
            {
                WindowListItem item = windowList.Children[list.SelectedIndex];
                string docName = !string.IsNullOrEmpty(item.Id) ? item.Id : item.Caption;

				// Removes the first occurrence of this marker text from the name so it can be
				// compared with frame names.
				int index = docName.IndexOf("  ┗");
				if (-1 < index)
				{
					docName = docName.Remove(index, "  ┗".Length);
				}

				string curDocName = docName;

                HclFrame frm = null;
                // The loop does not stop at a match, so ActivateFrame is called on every frame
                // whose full name or title equals the chosen name.
                for (int i = 0; i < HclApp.Instance.GetFrameCount(); i++)
                {
                    frm = HclApp.Instance.GetAt(i);
                    if (frm.GetDocumentFullName() == curDocName || frm.GetDocumentTitle() == curDocName)
                    {
                        frm.FrameWindow.ActivateFrame();
                    }
                }
            }
        }
    }
}
