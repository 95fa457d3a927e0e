// Stand-in for the HWP engine's own go-to dialog (the go-to action's PopupDlg): a plain Windows
// Forms form, owned by the window the app gave the active view, asking the page to go to (1 to
// the active document's page count). The engine's other dialogs have no window here.
using System;
using System.Globalization;
using System.Windows.Forms;
using HwpEngineNative;
using TalretecOfficeUtil;

public static unsafe partial class HwpEngine
{
    const int IdCancel = 2;

    sealed class OwnerWindow : IWin32Window { public IntPtr Handle { get; set; } }

    /// <summary>
    /// Asks the page to go to, starting at the set's number; on OK the number chosen goes into the
    /// set. Cancel without a document or when the set goes to anything but a page.
    /// </summary>
    static int PopupGotoDlg(CTalretecParameterSet* set)
    {
        DocState d = Doc(ActiveAppDoc());
        ViewState v = View(ActiveAppView());
        if (set == null || d == null) return IdCancel;
        if (Natives.ParameterItemExist(set, ItemGotoCode) && Natives.bcx(set, ItemGotoCode) != GotoPage) return IdCancel;
        int page = Natives.ParameterItemExist(set, ItemGotoNumber) ? (int)Natives.bcx(set, ItemGotoNumber) : 1;
        NumericUpDown number = new NumericUpDown { Minimum = 1, Maximum = d.PageCount, Value = Math.Max(1, Math.Min(page, d.PageCount)), Dock = DockStyle.Top };
        using (Form form = new Form { Text = "Go To", Width = 260, Height = 150, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            form.Controls.Add(number);
            form.Controls.Add(new Label { Text = string.Format(CultureInfo.InvariantCulture, "Page (1-{0}):", d.PageCount), Dock = DockStyle.Top });
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            IWin32Window owner = v == null || v.Parent == IntPtr.Zero ? null : new OwnerWindow { Handle = v.Parent };
            if (form.ShowDialog(owner) != DialogResult.OK) return IdCancel;
        }
        Natives.bco(set, ItemGotoNumber, 9, (uint)number.Value);
        return IdOk;
    }

    /// <summary>The go-to run without values (the app's GotoDlg command): its defaults, its dialog, and on OK the page chosen.</summary>
    static bool GotoByDialog(ViewState v, MarkerState m, DocState d)
    {
        CTalretecParameterSet* set = Natives.ParameterSetCreate(SetInsertNumber);
        bool result = ActionGetDefault(ActionGoto, set) && PopupGotoDlg(set) == IdOk && Goto(v, m, d, set);
        Natives.ParameterRelease(set);
        return result;
    }
}
