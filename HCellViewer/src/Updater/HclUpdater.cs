/*
 * Decides, on each refresh of a widget, whether it is enabled, checked, given a value and visible.
 * Update first filters on the refresh flag against the bound command's UpdateFlag. It then skips
 * all work while the current document prints (preview excepted), calls CheckEnableAndUpdate,
 * clears a disabled widget's selection and finally calls OnVisible. Subclasses change the outcome
 * only through OnIsEnabled, OnUpdate, OnVisible and CheckEnableAndUpdate. Their hooks read
 * ActionId, which Update copies from a bound HclCommand before any hook runs.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;

namespace Hcl.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    internal class HclUpdater : Talretec.Controls.IUpdater
    {
        /// <summary>
        /// Set by Update from the widget's HclCommand and read by the subclass hooks during the
        /// same call; a widget without an HclCommand does not change it.
        /// </summary>
        protected int ActionId { get; private set; }

        public virtual void Update(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclCommand cmd = null;
            // A widget bound to no HclCommand skips the flag filter, and its enablement then
            // depends only on OnIsEnabled.
            if (widget.CommandRef is HclCommand)
            {
                cmd = widget.CommandRef as HclCommand;

                ActionId = cmd.ActionId;

                if (!this.IsUpdaterRun(flag, cmd.UpdateFlag))
                {
                    return;
                }
            }

            // RunTime에 구성이 바뀌는 정책에 대응하기 위해 매번 체크하는 코드입니다.

            var app = HclApp.Instance;

            // While printing other than preview, the widget's enabled, selected and visible state
            // is left exactly as it was.
            if (app.Current != null && app.Current.DocProxy != null && app.Current.DocProxy.IsPrintingExceptPreview() == true)
            {
                return;
            }

            this.CheckEnableAndUpdate(cmd, widget, flag);

            // A disabled widget cannot keep a checked or selected state; this reads the value
            // CheckEnableAndUpdate has just set.
            if (widget.IsEnabled == false)
            {
                this.UnselectWidget(widget);
            }

            // OnVisible runs last and also for disabled widgets, so visibility is decided apart
            // from enablement.
            this.OnVisible(widget);
        }

        /// <summary>
        /// Base hook: enabled unless a subclass says otherwise; it is consulted before the
        /// command's own IsEnabled.
        /// </summary>
        protected virtual bool OnIsEnabled()
        {
            return true;
        }

        protected virtual void OnVisible(Widget widget)
        {

        }

        protected virtual void OnUpdate(Widget widget, int flag)
        {

        }

        /// <summary>
        /// Enables the widget only when IsEnabled passes and only then calls OnUpdate, so a
        /// disabled widget is never refreshed by OnUpdate here.
        /// </summary>
        protected virtual void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
        {
            if (!IsEnabled(command))
            {
                widget.IsEnabled = false;
                return;
            }
            else
            {
                widget.IsEnabled = true;
            }

            this.OnUpdate(widget, flag);
        }

        private bool IsEnabled(HclCommand command)
        {
            if (!OnIsEnabled())
            {
                return false;
            }

            // A null command, as for a widget without an HclCommand, counts as enabled.
            return command == null || command.IsEnabled;
        }

        /// <summary>
        /// Clears only two kinds of widget: a checked Button is unchecked and a List loses its
        /// selection (-1); any other widget is left alone.
        /// </summary>
        private void UnselectWidget(Widget widget)
        {
            if (widget == null)
            {
                return;
            }

            if (widget is Talretec.Controls.Widgets.Button)
            {
                var btn = widget as Talretec.Controls.Widgets.Button;

                if (btn.IsChecked == true)
                {
                    btn.IsChecked = false;
                }
            }
            else if (widget is Talretec.Controls.Widgets.List)
            {
                (widget as Talretec.Controls.Widgets.List).SelectedIndex = -1;
            }

        }

        /// <summary>
        /// AllUpdate always runs; otherwise any shared bit runs. Example: flag 0b0101 with
        /// checkFlag 0b0100 gives 0b0100, which is nonzero, so it runs; a checkFlag of 0 runs only
        /// under AllUpdate.
        /// </summary>
        private bool IsUpdaterRun(int flag, int checkFlag)
        {
            if (flag == HclUpdateFlag.AllUpdate)
            {
                return true;
            }

            if ((flag & checkFlag) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With hide true the widget is hidden when the TFOffice option is on and shown otherwise;
        /// with hide false it is the reverse. Returns true only when the result is Show, and false
        /// for a null widget.
        /// </summary>
        protected static bool CheckTFOHide(Widget widget, bool hide)
        {
            if (widget == null)
            {
                return false;
            }

            if (hide)
            {
                widget.Visibility = widget.Engine.Framework.IsOption("TFOffice") ?
                                                    AttrType.Visibility.Hide : AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = widget.Engine.Framework.IsOption("TFOffice") ?
                                                    AttrType.Visibility.Show : AttrType.Visibility.Hide;
            }

            if (widget.Visibility != AttrType.Visibility.Show)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Shows the widget unless the TFOffice option is on; IsVisible is the hook that OnlineUpdater
    /// narrows further.
    /// </summary>
    internal class HclTFOHideUpdater : HclUpdater, IOptionalVisibility
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }

        public virtual bool IsVisible(Widget widget)
        {
            return widget.Engine.Framework.IsOption("TFOffice") == false;
        }
    }

    /// <summary>
    /// Checkable updater that also hides the widget whenever TFOffice is on; the return value of
    /// CheckTFOHide is discarded.
    /// </summary>
    internal class HclTFOHideCheckableUpdater : HclCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            HclUpdater.CheckTFOHide(widget, true);
        }

    }

    /// <summary>
    /// The widget is disabled if OnIsEnabled fails or there is no current frame or UI helper;
    /// otherwise it is enabled and passed to UpdateAction for ActionId, a call skipped when
    /// ActionId is -1. OnUpdate runs only if the widget is still enabled after that call.
    /// </summary>
    internal class HclActionUpdater : HclUpdater
    {
        protected override void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
        {
            if (!OnIsEnabled())
            {
                widget.IsEnabled = false;
                return;
            }

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                widget.IsEnabled = false;
                return;
            }

            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                widget.IsEnabled = false;
                return;
            }

            widget.IsEnabled = true;

            if (ActionId != -1)
            {
                helper.UpdateAction(ActionId, widget);
            }

            if (widget.IsEnabled)
            {
                this.OnUpdate(widget, flag);
            }
        }
    }
    
    /// <summary>
    /// Same sequence as HclActionUpdater, but the widget is passed to UpdatePreviewAction.
    /// </summary>
    internal class HclPreviewActionUpdater : HclUpdater
    {
        protected override void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
        {
            if (!OnIsEnabled())
            {
                widget.IsEnabled = false;
                return;
            }

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                widget.IsEnabled = false;
                return;
            }

            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                widget.IsEnabled = false;
                return;
            }

            widget.IsEnabled = true;

            if (ActionId != -1)
            {
                helper.UpdatePreviewAction(ActionId, widget);
            }

            if (widget.IsEnabled)
            {
                this.OnUpdate(widget, flag);
            }
        }
    }

    /// <summary>
    /// Hidden only when the TFOffice and LightSize options are both on; the options are read from
    /// HclApp.Framework rather than from the widget's engine.
    /// </summary>
    internal class HclLightSizeUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            widget.Visibility = HclApp.Framework.IsOption("TFOffice") && HclApp.Framework.IsOption("LightSize") ? AttrType.Visibility.Hide : AttrType.Visibility.Show;
        }
    }

    /// <summary>
    /// Writes OnIsChecked into any ITalretecCheckable widget; other widgets are left untouched.
    /// </summary>
    internal class HclCheckableUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecCheckable))
                return;

            (widget as ITalretecCheckable).IsChecked = OnIsChecked();
        }

        /// <summary>
        /// Unchecked when no frame is current; otherwise the frame decides for the stored ActionId.
        /// </summary>
        protected virtual bool OnIsChecked()
        {
            var app = HclApp.Instance;
            var frame = app.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.IsCheckedAction(ActionId);
        }
    }

    internal class HclNumberEditableUpdater : HclUpdater
    {
        /// <summary>
        /// OnGetValue returns a pair whose Key says whether a value exists; without one the editor
        /// is set to don't-care and its Value is not written.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecNumberEditable))
                return;

            var combo = widget as ITalretecNumberEditable;
            var data = this.OnGetValue();
            if (data.Key)
            {
                combo.Value = data.Value;
            }
            else
            {
                combo.IsDontCare = true;
            }
        }

        /// <summary>
        /// No frame or no UI helper yields (false, 0), so the editor shows don't-care.
        /// </summary>
        protected virtual System.Collections.Generic.KeyValuePair<bool, float> OnGetValue()
        {
            var app = HclApp.Instance;
            var frame = app.Current;
            if (frame == null)
            {
                return new System.Collections.Generic.KeyValuePair<bool, float>(false, 0);
            }

            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return new System.Collections.Generic.KeyValuePair<bool, float>(false, 0);
            }

            return helper.GetValue(ActionId);
        }
    }

    internal class OnlineUpdater : HclTFOHideUpdater
    {
        /// <summary>
        /// Visible only when both TFOffice and DisableOnlineService are off.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            if (base.IsVisible(widget) == false)
            {
                return false;
            }

            if (widget.Engine.Framework.IsOption("DisableOnlineService") == true)
            {
                return false;
            }

            return true;
        }
    }

    internal class HclWorkspaceCheckedUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// Set by subclasses; OnIsChecked looks up this id in the frame window's workspace manager.
        /// </summary>
        public string WorkspaceId { get; protected set; }

        /// <summary>
        /// Checked only when a current frame with a frame window holds a WorkspaceItem of that id
        /// whose status is Show; any missing piece gives unchecked.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var app = HclApp.Instance;
            var frame = app.Current;
            if (frame == null)
            {
                return false;
            }

            var frameWindow = frame.FrameWindow;
            if (frameWindow == null)
            {
                return false;
            }

            var workspace = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as Talretec.Controls.Views.WorkspaceItem;
            if (workspace == null)
            {
                return false;
            }

            if (workspace.VisibilityStatus != AttrType.Visibility.Show)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Each OnUpdate first calls OnInit, then sets the selection to the index a subclass returns
    /// for the widget's Id.
    /// </summary>
    internal abstract class HclSelectEditableUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
                return;

            this.OnInit(widget);

            var combo = widget as ITalretecSelectEditable;
            combo.SelectedIndex = OnGetSelectedIndex(combo.Id);
        }

        protected abstract int OnGetSelectedIndex(string id);

        protected virtual void OnInit(Widget widget)
        {
        }
    }
}
