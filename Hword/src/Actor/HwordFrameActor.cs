/*
 * Provides the base actor and its subclasses that run commands on the active viewer frame.
 * HwordFrameActor.Run is the fixed pipeline. It initialises from the command, checks the DRM and
 * enable rules, calls the OnRun hook, then closes the launcher, shows a toast, updates the frame
 * and restores focus. Subclasses change only the hooks. Workspace actors show or toggle a
 * workspace item and select tabs inside it. Button and colour actors create a TalretecAction from
 * ActionId, execute it with a parameter set, and dispose both. On non-preview runs they also save
 * the set as an app property.
 */
using System;
using System.Data;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using BriraTor;
using HwordAppModule;
using HwordDefine;
using hwp = Hword;
using HwordDefine.Default;
using Hword.Dlg;

namespace Hword.Actor
{
    //////////////////////////////////////////////////////////////////////////////////////////

    class HwordFrameActor : Talretec.Controls.IActor, IDisposable
    {
        #region 초기화 관련

        /// <summary>
        /// Set once by OnInit, so ActionId and SetId keep the values from the first command this
        /// instance was initialised with.
        /// </summary>
        protected bool IsInit { get; set; }

        protected int ActionId { get; set; }
        protected int SetId { get; set; }
        /// <summary>
        /// When non-empty after a successful OnRun, Run shows this text as a toast; nothing in this
        /// base class sets it.
        /// </summary>
        protected string Toast { get; set; }

        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            if (args.Command == null && (!(args.Command is HwordCommand)))
            {
                return false;
            }

            // Init returns false when the command is not a HwordCommand, because the as-cast
            // yields null, so the pipeline stops before any checks.
            if (!Init(args.Command as HwordCommand))
            {
                return false;
            }

            /// chck configure controled execute 
            var engine = hwp.HwordApp.ControlEngine;
            if (!engine.FrameSite.CheckDRMExecute(args.Command, null))
                return false;

            if (!OnIsEnabled(args.Command as HwordCommand))
            {
                return false;
            }

            // With no actor flag, the active view's mouse mode is switched back to its previous
            // handler before the actor runs.
            if ((args.Command as HwordCommand).ActorFlag == ActorFlag.None)
            {
                if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView != null)
                {
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetMarkerProxy().SetMouseMode(MouseHandlerType.PreviousHandler);
                }
            }

            // The current frame is captured before OnRun, so launcher handling uses the frame that
            // was active when the command started.
            Talretec.Controls.Views.FrameWindow frameWindow = hwp.HwordApp.ControlEngine.FrameSite.CurrentFrame;

            bool result = OnRun(args);
            // The launcher block is entered after a successful run whose actor does not keep the
            // launcher, and always for RecentFileListActor, even when it failed.
            if (frameWindow != null && ((result && (!OnIsShowLauncher())) || args.Command.Actor == @"RecentFileListActor"))
            {
                switch (args.Command.Actor)
                {
                    // These actors leave the launcher open, for example because they work with it
                    // or open a new document from it.
                    case @"TemplateDlgActor":
                    case @"LauncherNewDocumentActor":
                    case @"LoadNetfficeDlgActor":
                    case @"SaveNetfficeDlgActor":
                    case @"LogInNetfficeActor":
                    case @"NetfficeAccountDlgActor":
                    case @"NewActor":
                    case "LauncherViewAllApps":
                        break;
                    // ExitActor returns false at once, skipping the toast, the frame update and
                    // the focus handling below.
                    case @"ExitActor":
                        return false;
                    default:
                        if (frameWindow != null && frameWindow.Launcher != null)
                        {
                            frameWindow.Launcher.Close();
                        }
                        break;
                }
            }
            if (result)
            {
                if (!string.IsNullOrEmpty(Toast))
                {
                    hwp.HwordApp.Framework.Toast(Toast);
                }
            }

            // Without an active frame, or when the frame asks not to refocus its main view, the
            // result is returned with no update or focus change.
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame == null)
            {
                return result;
            }
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.IsNotSetFocusMainView == true)
            {
                return result;
            }

            // ProhibitUpdateAndFocus skips both steps; ProhibitUpdate skips only the update, and
            // ProhibitSetFocus or a spin or slider sender skips only the focus change.
            if ((args.Command as HwordCommand).ActorFlag != ActorFlag.ProhibitUpdateAndFocus)
            {
                if (result && ((args.Command as HwordCommand).ActorFlag != ActorFlag.ProhibitUpdate))
                {
                    // The update is requested at the priority given by OnGetUpdatePriority, which
                    // is Send unless a subclass overrides it.
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Update(4, OnGetUpdatePriority());
                }

                if (((args.Command as HwordCommand).ActorFlag == ActorFlag.ProhibitSetFocus) ||
                    args.Sender is Spin || args.Sender is Talretec.Controls.Widgets.Slider || args.Sender is GradationSlider)
                {
                    return result;
                }

                //Tab 선택 및 accordian(ObjectTreeView) 변경 시, 항상 main으로 focus를 잡아주는 이슈
                if (args.Sender is Tab || args.Sender is ObjectTreeView)
                {
                    // For tabs and the object tree, focus is set again through the dispatcher at
                    // Normal priority, so it runs after the current input handling has finished.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(delegate ()
                    {
                        HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.SetFocusMainView();
                    }), System.Windows.Threading.DispatcherPriority.Normal);
                }
                // Focus also moves to the main view right away unless the command type counts as
                // previous.
                if (!Talretec.Controls.CommandTypeUtil.IsPrevious(args.CommandType))
                {
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.SetFocusMainView();
                }
            }
            return result;
        }
        public void Dispose()
        {
        }
        bool Init(HwordCommand command)
        {
            if (command == null)
            {
                return false;
            }
            return OnInit(command);
        }
        /// <summary>
        /// Returns true on later calls without re-reading the command, so a new command's ids do
        /// not replace the stored ones.
        /// </summary>
        protected virtual bool OnInit(HwordCommand command)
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

        #endregion

        #region 실행 관련
        /// <summary>
        /// Default does nothing and reports failure; subclasses put their work here.
        /// </summary>
        protected virtual bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return false;
        }

        protected virtual bool OnIsEnabled(HwordCommand command)
        {
            // A null command counts as enabled; otherwise the command's own IsEnabled decides.
            return (command == null) || (command.IsEnabled);
        }

        /// <summary>
        /// Returning true keeps the launcher open after a successful run.
        /// </summary>
        protected virtual bool OnIsShowLauncher()
        {
            return false;
        }

        protected virtual Talretec.Controls.Views.FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return Talretec.Controls.Views.FrameWindow.UpdatePriority.Send;
        }
        #endregion
    }
    //////////////////////////////////////////////////////////////////////////////////////////

    abstract class HwordWorkspaceViewActor : HwordFrameActor
    {
        #region 초기화 관련
        /// <summary>
        /// Subclasses set this id; OnRun fails when the frame has no workspace manager or no item
        /// with this id.
        /// </summary>
        protected string WorkspaceId { get; set; }
        #endregion 초기화 관련
        #region 실행 관련
        /// <summary>
        /// Shows the item through OnVisibleWorkSpaceItem, then calls OnSelectTab, in that order, so
        /// tab selection works on an item already made visible.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Talretec.Controls.Views.FrameWindow frameWindow = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameWindow;

            if (frameWindow == null || frameWindow.WorkspaceManager == null)
            {
                return (false);
            }
            Talretec.Controls.Views.WorkspaceItem workspaceitem = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as Talretec.Controls.Views.WorkspaceItem;

            if (workspaceitem == null)
            {
                return (false);
            }
            OnVisibleWorkSpaceItem(workspaceitem);
            OnSelectTab(workspaceitem);
            return (true);
        }
        protected virtual void OnVisibleWorkSpaceItem(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
            {
                return;
            }
            workspaceitem.VisibilityStatus = AttrType.Visibility.Show;
        }
        protected virtual void OnSelectTab(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
        }
        #endregion 실행 관련
    }
    //////////////////////////////////////////////////////////////////////////////////////////

    abstract class HwordWorkspaceToggleActor : HwordWorkspaceViewActor
    {
        #region 실행 관련
        protected override void OnVisibleWorkSpaceItem(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
            {
                return;
            }
            // Only a collapsed item is shown; an item in any other state is collapsed, so repeated
            // runs alternate between the two.
            workspaceitem.VisibilityStatus = (workspaceitem.VisibilityStatus == AttrType.Visibility.Collapse) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
        }
        #endregion 실행 관련
    }
    abstract class HwordToggleButtonActor : HwordFrameActor
    {
        public HwordToggleButtonActor()
        {
        }

        #region 실행 관련
        /// <summary>
        /// Executes the action with the subclass's parameter set; a null set aborts with false
        /// after disposing the action, and both are disposed after execution.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            TalretecAction action = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.CreateAction(ActionId);
            if (action == null)
            {
                return false;
            }
            TalretecParameterSet set = OnGetParameterSet();
            if (set == null)
            {
                action.Dispose();
                return false;
            }
            bool isOK = action.Execute(set);
            set.Dispose();
            action.Dispose();
            return isOK;
        }

        protected abstract TalretecParameterSet OnGetParameterSet();
        #endregion 실행 관련
    }
    /// <summary>
    /// Applies an automatic colour to one char-shape item and remembers the applied set under the
    /// given frame property.
    /// </summary>
    class HwordAutoColorButtonActor : HwordFrameActor
    {
        #region 초기화 관련
        #endregion 초기화 관련

        #region 실행 관련
        public HwordAutoColorButtonActor(FrameProperty property, HwordDefine.HwordSetId.HWORDSETID_CHAR_SHAPE id)
        {
            frameProperty = property;
            setId = id;
        }

        protected HwordDefine.Default.FrameProperty frameProperty;
        protected HwordDefine.HwordSetId.HWORDSETID_CHAR_SHAPE setId;

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            TalretecAction action = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.CreateAction(ActionId);
            if (action == null)
            {
                return (false);
            }

            // The set saved by an earlier successful run is read back here; without one, a default
            // auto-colour set is built, otherwise the type is taken from item 1 of the saved set.
            object props = hwp.HwordApp.Instance.AppProperty.GetProperty(frameProperty);
            TalretecParameterSet childSet = props as TalretecParameterSet;
            TalretecParameterSet autoColorSet;
            if (childSet == null)
            {
                autoColorSet = Hword.Util.HwordParameterSetUtil.ToAutoColorParameterSet();
            }
            else
            {
                int type = childSet.GetUInt(1);
                autoColorSet = Hword.Util.HwordParameterSetUtil.ToAutoColorParameterSet(type);
            }
            // The auto-colour set is placed inside a new outer set under the item id given by
            // setId.
            var set = new TalretecParameterSet(1);
            set.SetItemSet((int)setId, autoColorSet); ;
            bool isOK = action.Execute(set);

            if (isOK)
            {
                // Preview runs apply the colour but do not save it; only a real run stores a clone
                // of the set for the next run.
                if (args.PreviewDatas == null)
                {
                    TalretecParameterSet set2 = new TalretecParameterSet(set.GetSetID());
                    set.Clone(set2);
                    hwp.HwordApp.Instance.AppProperty.SetProperty(frameProperty, set2);
                }
            }

            set.Dispose();
            set = null;
            autoColorSet.Dispose();
            autoColorSet = null;
            action.Dispose();
            action = null;
            return (isOK);
        }

        protected virtual TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            return ParameterSetUtil.ToColorParameterSet(colorInfo);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// Applies the colour taken from the sender, saves it as an app property and records it in the
    /// recent-colour list.
    /// </summary>
    abstract class HwordColorButtonActor : HwordFrameActor
    {
        #region 초기화 관련
        #endregion 초기화 관련

        #region 실행 관련
        protected FrameProperty property;
        protected string emptyCommandName;

        /// <summary>
        /// With this constructor, property is PROPERTY_NONE, and the default OnSaveColorSet stores
        /// the set under that key.
        /// </summary>
        public HwordColorButtonActor()
        {
            property = FrameProperty.PROPERTY_NONE;
            emptyCommandName = null;
        }

        public HwordColorButtonActor(FrameProperty property, string emptyCommandName)
        {
            this.property = property;
            this.emptyCommandName = emptyCommandName;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            TalretecAction action = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.CreateAction(ActionId);
            if (action == null)
            {
                return (false);
            }

            // The colour is null when the sender is not a ColorButton or has no colour;
            // OnToParameterSet then decides, and a null set ends the run with false.
            ColorInfo colorInfo = OnGetColorInfo(args.Sender);

            TalretecParameterSet set = OnToParameterSet(colorInfo);
            if (set == null)
            {
                action.Dispose();
                return false;
            }
            bool isOK = action.Execute(set);

            if (isOK)
            {
                if (args.PreviewDatas == null)
                {
                    // The saved clone is made with SetId, the parameter-set id taken from the
                    // command in OnInit.
                    TalretecParameterSet set2 = new TalretecParameterSet(SetId);
                    set.Clone(set2);
                    OnSaveColorSet(set2);

                    if (colorInfo != null)
                    {
                        // Only non-null colours are added, and only on non-preview runs, tagged
                        // with this app's name and a null command name.
                        HwordApp.RecentManager.AddColor(hwp.HwordApp.PathManager.AppName, colorInfo, 10 /*number*/, null);
                    }
                }
            }

            set.Dispose();
            action.Dispose();
            return (isOK);
        }

        protected virtual Talretec.Controls.Widgets.ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorButton colorButton = sender as Talretec.Controls.Widgets.ColorButton;
            if (colorButton == null || colorButton.ColorInfo == null)
            {
                return null;
            }
            return (colorButton.ColorInfo);
        }

        protected virtual TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            return ParameterSetUtil.ToColorParameterSet(colorInfo);
        }

        protected virtual void OnSaveColorSet(TalretecParameterSet set)
        {
            hwp.HwordApp.Instance.AppProperty.SetProperty(property, set);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// Colour actor whose sender is a ColorPicker; the picker's current colour is applied and also
    /// recorded under the picker's command name.
    /// </summary>
    abstract class HwordColorPickerActor : HwordColorButtonActor
    {
        #region 초기화 관련
        #endregion 초기화 관련

        #region 실행 관련
        public HwordColorPickerActor()
        { }

        public HwordColorPickerActor(FrameProperty globalColorKey)
            : base(globalColorKey, "")
        { }

        protected override bool OnRun(RunEventArgs args)
        {
            // On a successful non-preview run the base has already added the colour with no
            // command name; the call below adds it again with one.
            bool result = base.OnRun(args);
            if (result)
            {
                Talretec.Controls.Widgets.ColorPicker colorPicker = args.Sender as Talretec.Controls.Widgets.ColorPicker;
                if (colorPicker == null)
                {
                    // This returns false when the sender is not a ColorPicker, even though the
                    // base has already executed the action.
                    return (false);
                }

                // The picker's Id is used as the command name, falling back to the name of its
                // command reference when the Id is empty.
                string commandName = colorPicker.Id;
                if (string.IsNullOrEmpty(commandName))
                {
                    commandName = colorPicker.CommandRef.Name;
                }
                // Preview runs skip the recent-colour list, as in the base.
                if (args.PreviewDatas == null)
                {
                    HwordApp.RecentManager.AddColor(hwp.HwordApp.PathManager.AppName, colorPicker.CurrentColor, 10 /*number*/, commandName);
                }
                return true;
            }
            return result;
        }

        protected override Talretec.Controls.Widgets.ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorPicker colorPicker = sender as Talretec.Controls.Widgets.ColorPicker;
            if (colorPicker == null || colorPicker.CurrentColor == null)
            {
                return null;
            }
            return (colorPicker.CurrentColor);
        }
        #endregion 실행 관련
    }
    //////////////////////////////////////////////////////////////////////////////////////////

    class HwordActionFrameActor : HwordFrameActor
    {
        #region 실행 관련
        /// <summary>
        /// Runs the action for ActionId on the active frame; no parameter set is passed.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
            {
                return (false);
            }
            return (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ExecuteAction(ActionId));
        }
        #endregion 실행 관련
    }
    //////////////////////////////////////////////////////////////////////////////////////////

    class ObjectPropertyWorkspaceBaseActor : HwordWorkspaceViewActor
    {
        /// <summary>
        /// Using C# default numbering, these run from Shape = 0 to Chart3DRotation = 11.
        /// </summary>
        protected enum ObjectPropertyTab
        {
            Shape,
            ShapeEffect,
            Text,
            TextEffect,
            SizeProperty,
            Picture,
            ChartSeriesOption,
            ChartAxisOption,
            ChartAxisDateOption,
            ChartDataLabel,
            ChartDataLegend,
            Chart3DRotation
        }

        #region 초기화 관련
        public ObjectPropertyWorkspaceBaseActor()
        {
            // Every subclass opens the object property workspace; they differ only in which tab,
            // zone and detail tab they select.
            WorkspaceId = "IDC_WORKSPACE_ObjectPropertyDlg";
        }

        protected int TabIndex { get; set; }
        protected string ZoneId { get; set; }
        protected string DetailTabId { get; set; }
        protected int DetailTabIndex { get; set; }
        #endregion 초기화 관련
        #region 실행 관련

        /// <summary>
        /// Walks down the panel step by step: it selects tab TabIndex in IDC_ShapeProperty, expands
        /// the zone ZoneId, then selects DetailTabIndex in DetailTabId. It stops at the first
        /// missing control or empty id, so an empty ZoneId selects only the main tab.
        /// </summary>
        protected override void OnSelectTab(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
            Talretec.Controls.Widgets.Tab tab = view as Talretec.Controls.Widgets.Tab;
            if (tab == null)
            {
                return;
            }
            tab.SelectedIndex = TabIndex;
            TabItem tabItem = tab.SelectedTabItem;
            if (tabItem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(ZoneId))
            {
                return;
            }
            view = tabItem.Find(ZoneId, true);
            Talretec.Controls.Widgets.Zone zone = view as Talretec.Controls.Widgets.Zone;
            if (zone == null)
            {
                return;
            }
            zone.IsExpanded = true;
            if (string.IsNullOrEmpty(DetailTabId))
            {
                return;
            }
            view = zone.Find(DetailTabId, true);
            Talretec.Controls.Widgets.Tab subTab = view as Talretec.Controls.Widgets.Tab;
            if (subTab == null)
            {
                return;
            }
            subTab.SelectedIndex = DetailTabIndex;
        }
        #endregion 실행 관련
    }
}
