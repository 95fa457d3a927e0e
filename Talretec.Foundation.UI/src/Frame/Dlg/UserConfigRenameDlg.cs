/*
 * Renames a user configuration through a dialog loaded from an XML layout. On initialization it
 * finds the name edit box, fills it with the current Name and selects it, then listens for the
 * box's Commanding event, which copies the typed text back into Name. Name must be set before
 * initialization to prefill the box. Disposal unhooks the handler and clears both references.
 */
#region Using Directives

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

#endregion

namespace Talretec.Frame.Dlg
{
    /// <summary>
    /// 用户自定义配置重命名窗口
    /// </summary>
    public sealed class UserConfigRenameDlg : Dialog
    {
        /// <summary>
        /// 名称编辑框
        /// </summary>
        private Edit nameEdit;

        /// <summary>
        /// 是否释放
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 初始化类<see cref="UserConfigRenameDlg"/>的新实例
        /// </summary>
        /// <param name="engine">引擎</param>
        public UserConfigRenameDlg(Engine engine)
            : base(engine, "common_userconfig_rename_dlg.xml")
        {

        }

        /// <summary>
        /// 强制释放内存
        /// </summary>
        /// <param name="disposing">是否释放中</param>
        protected override void Dispose(bool disposing)
        {
            // Guard keeps repeated Dispose calls from unhooking or disposing twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Runs before nameEdit is nulled, because unhooking needs that reference.
                UnregisterEvent();
                nameEdit = null;
                Name = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 取消注册事件
        /// </summary>
        private void UnregisterEvent()
        {
            if (nameEdit != null)
            {
                nameEdit.Commanding -= nameEdit_Commanding;
            }
        }

        /// <summary>
        /// 执行Dialog的初始化
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // A missing control leaves nameEdit null and the dialog without a handler; a control
            // of another type makes the cast throw.
            nameEdit = (Edit)Find("IDC_NameEdit", true);
            if (nameEdit != null)
            {
                // With a null Name the box keeps its layout text; selecting it all lets typing
                // replace the old name.
                if (Name != null)
                {
                    nameEdit.Text = Name;
                    nameEdit.SelectAll();
                }
                nameEdit.Commanding += nameEdit_Commanding;
            }
        }

        /// <summary>
        /// 处理输入事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">消息</param>
        private void nameEdit_Commanding(object sender, System.EventArgs e)
        {
            // Name changes only when Commanding fires, so text edited without that event is not
            // saved.
            Name = nameEdit.Text;
        }
    }
}
