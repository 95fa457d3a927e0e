/*
 * A shared run pipeline for actors, plus the workspace and default-color actors built on it. Run
 * accepts only an HclCommand and passes it through the DRM check. It then latches ActionId and
 * SetId from the first command seen, checks that the action is enabled, and only then calls the
 * subclass's OnRun. After a successful OnRun it may move focus to the main view, closes the
 * launcher unless OnIsShowLauncher asks to keep it, and asks the updater manager to refresh. The
 * marker is fetched lazily from the current one and is used for both action creation and the
 * enabled check.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Views;

using HclAppModule;

namespace Hcl.Actor
{
    public class HclFrameActor : IHclActor, Talretec.Controls.IActor, IDisposable
    {
        /// <summary>
        /// Set once by OnInit; after that, later commands no longer change ActionId or SetId.
        /// </summary>
        protected bool IsInit
        {
            get;
            set;
        }

        /// <summary>
        /// Action to create or check; -1 means no action, which OnIsEnabled treats as always
        /// enabled.
        /// </summary>
        protected int ActionId
        {
            get;
            set;
        }

        protected int SetId
        {
            get;
            set;
        }

        private HclMarker marker;

        /// <summary>
        /// Falls back to HclDlgApp.CurrentMarker when none was assigned and keeps that value; after
        /// Dispose clears it, the next read fetches the current marker again.
        /// </summary>
        public HclMarker Marker
        {
            get
            {
                if (marker == null)
                {
                    marker = HclDlgApp.CurrentMarker;
                }

                return marker;
            }

            set
            {
                marker = value;
            }
        }

        /// <summary>
        /// Null when no marker is available, otherwise the marker's document proxy.
        /// </summary>
        public HclDocProxy DocProxy
        {
            get
            {
                if (Marker == null)
                {
                    return null;
                }

                return Marker.GetDocProxy();
            }
        }

        /// <summary>
        /// Each gate returns false before OnRun is reached; the focus, launcher and update steps
        /// happen only when OnRun returns true.
        /// </summary>
        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            if (args.Command == null || (args.Command is HclCommand) == false)
            {
                return false;
            }

            var command = args.Command as HclCommand;

            if (HclActorHelper.CheckDRMExecute(command) == false)
            {
                return false;
            }

            if (Init(command) == false)
            {
                return false;
            }

            if (OnIsEnabled(args) == false)
            {
                return false;
            }

            bool result = OnRun(args);
            if (result)
            {
                bool isFocus = false;
                // A command that asks for main-view focus gets it unless the sender is a Spin.
                if ((args.Command as HclCommand).IsFocusToMain &&
                    ((args.Sender is Talretec.Controls.Widgets.Spin) == false))
                {
                    isFocus = true;
                }

                // A Check sender inside a Table, TablePart, TableSample or NoCell container forces
                // focus even when the command does not ask for it.
                if (args.Sender is Talretec.Controls.Widgets.Check)
                {
                    ContainerType type = (args.Sender as Talretec.Controls.Widgets.Check).ContainerType;
                    if ((type == ContainerType.Table) || (type == ContainerType.TablePart) ||
                        (type == ContainerType.TableSample) || (type == ContainerType.NoCell))
                    {
                        isFocus = true;
                    }
                }

                if (isFocus)
                {
                    HclApp.Instance.Current.SetFocusMainView();
                }

                // After success the current frame's launcher is closed, unless the subclass
                // returns true from OnIsShowLauncher.
                if (OnIsShowLauncher() == false &&
                    (HclDlgApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null))
                {
                    HclDlgApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                }

                // Requests a refresh at the priority the subclass chooses, Loaded by default.
                HclDlgApp.ControlEngine.UpdaterManager.Update(
                    1024, OnGetUpdatePriority(), false);
            }

            return result;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed;

        /// <summary>
        /// Only the disposing path clears the marker; the flag makes repeated calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (Marker != null)
                {
                    Marker = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// A null command fails here, so OnInit overrides never receive one from Run.
        /// </summary>
        private bool Init(HclCommand command)
        {
            if (command == null)
            {
                return false;
            }

            return OnInit(command);
        }

        /// <summary>
        /// Idempotent: the first command fixes ActionId and SetId, and later calls return true
        /// without reading the new command.
        /// </summary>
        protected virtual bool OnInit(HclCommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (IsInit)
            {
                return true;
            }

            ActionId = command.ActionId;
            SetId = command.ParameterSetId;

            IsInit = true;

            return true;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            return false;
        }

        /// <summary>
        /// The run's enabled check; a subclass that needs more of the run than its command (the
        /// kind of caller, say) overrides this one.
        /// </summary>
        protected virtual bool OnIsEnabled(RunEventArgs args)
        {
            return OnIsEnabled(args.Command as HclCommand);
        }

        /// <summary>
        /// Asks the action manager about the marker only when an action id is set; the base ignores
        /// the command argument.
        /// </summary>
        protected virtual bool OnIsEnabled(HclCommand command)
        {
            if (ActionId != -1)
            {
                if (HclActionManager.GetInstance().IsEnabledAction(Marker, ActionId) == false)
                {
                    return false;
                }
            }

            return true;
        }

        protected virtual bool OnIsShowLauncher()
        {
            return false;
        }

        protected virtual FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return FrameWindow.UpdatePriority.Loaded;
        }
    }

    public abstract class HclWorkspaceViewActor : HclFrameActor
    {
        public string WorkspaceId
        {
            get;
            set;
        }

        /// <summary>
        /// Looks the item up by WorkspaceId in the current frame's workspace manager. A missing
        /// frame, manager or item returns false; otherwise the item is made visible and then the
        /// tab hook runs.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            FrameWindow frameWindow = HclDlgApp.FrameManager.CurrentFrame;
            if (frameWindow == null || frameWindow.WorkspaceManager == null)
            {
                return false;
            }

            WorkspaceItem workspaceitem = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (workspaceitem == null)
            {
                return false;
            }

            OnVisibleWorkSpaceItem(workspaceitem);
            OnSelectTab(workspaceitem);

            return true;
        }

        protected virtual void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
            {
                return;
            }

            workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }

        /// <summary>
        /// Hook called after the visibility change; it does nothing by default.
        /// </summary>
        protected virtual void OnSelectTab(WorkspaceItem workspaceitem)
        {
        }

        /// <summary>
        /// Clears WorkspaceId before the base releases the marker; its own flag stops repeated
        /// calls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (WorkspaceId != null)
                {
                    WorkspaceId = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private bool disposed;
    }

    /// <summary>
    /// Flips between Show and Hide on each run, so the same command both opens and closes the
    /// workspace.
    /// </summary>
    internal abstract class HclWorkspaceToggleActor : HclWorkspaceViewActor
    {
        /// <summary>
        /// The base OnRun still calls OnSelectTab after this, including when the item has just been
        /// hidden.
        /// </summary>
        protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
            {
                return;
            }

            // A shown item is hidden; any other state becomes Show.
            workspaceitem.VisibilityStatus =
                (workspaceitem.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                    ? Talretec.Foundation.Interface.AttrType.Visibility.Hide
                    : Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }
    }

    /// <summary>
    /// Works like HclColorPickerActor, but writes a fixed color given at construction instead of
    /// one read from a picker. It also clears the color shown on the nearest enclosing ColorButton.
    /// </summary>
    internal abstract class HclDefaultColorActor : HclFrameActor
    {
        private uint propertyId;
        private uint colorOld;
        private bool isOnlySet;
        private uint color = 4294967295u;

        public HclDefaultColorActor(uint propertyId, uint color)
        {
            this.propertyId = propertyId;
            this.color = color;
        }

        public HclDefaultColorActor(uint propertyId, bool isOnlySet, uint color)
            : this(propertyId, color)
        {
            this.isOnlySet = isOnlySet;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (propertyId  == 0)
            {
                return false;
            }

            BriraTor.TalretecAction action = HclActionManager.GetInstance().CreateAction(Marker, ActionId);
            if (action == null)
            {
                return false;
            }

            // The old value is captured before the fixed color is written, so a failed or preview
            // run can restore it.
            HclDlgApp.Instance.AppProperty.GetProperty(this.propertyId, ref colorOld);
            HclDlgApp.Instance.AppProperty.SetProperty(this.propertyId, color);

            // Runs before the isOnlySet check, so the parent button is cleared even when the
            // action is not executed.
            ParentColorButtonUpdate(args.Sender as Talretec.Controls.Widgets.Widget);

            if (isOnlySet)
            {
                action.Dispose();
                return true;
            }

            bool result = action.Execute(null);
            action.Dispose();

            // Unlike HclColorPickerActor, a successful run adds nothing to the recent-color list.
            if (result == false || args.PreviewDatas != null)
            {
                HclDlgApp.Instance.AppProperty.SetProperty(this.propertyId, colorOld);
            }

            return result;
        }

        /// <summary>
        /// Walks up from the sender's parent and nulls ColorInfo on the first ColorButton found;
        /// ancestors above it are left alone, and if there is no ColorButton ancestor nothing
        /// changes.
        /// </summary>
        protected virtual void ParentColorButtonUpdate(Talretec.Controls.Widgets.Widget widget)
        {
            for (var parent = widget.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is Talretec.Controls.Widgets.ColorButton)
                {
                    (parent as Talretec.Controls.Widgets.ColorButton).ColorInfo = null;
                    return;
                }
            }
        }
    }
}
