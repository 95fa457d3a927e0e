/*
 * Serves as the base dialog for the show viewer's parameter-set dialogs, each built from an XML
 * layout path. Init makes the dialog's native window owned by the current frame's active show
 * view, so it stays above that view.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Office.Dlg;
using System;
using System.Windows.Interop;

using Talretec.Controls.Widgets;
using Talretec.Office;
using Talretec.Office.Dlg;

using BriraTor;

using Talretec.Foundation.Interface;
using System.Windows;


namespace Hsl.Dlg
{
    internal class ShowParameterSetDlg : ParameterSetDlg
    {
        public ShowParameterSetDlg(Engine engine, string uxXmlPath)
                : base(engine, uxXmlPath)
        {
        }
        /// <summary>父子窗口</summary>
        public void Init()
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            DialogImpl dialog = GetNativeImpl() as DialogImpl;
            IntPtr child = hslFrame.FrameProxy.GetActiveShowView();
            // A zero handle means there is no active show view, and the owner is then left
            // unchanged.
            if (child != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(dialog);
                helper.Owner = child;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
        }
    }
}
