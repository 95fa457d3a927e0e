/*
 * Widget updaters that refresh toolbar, list, color and status bar controls from the document
 * engine's action state. The base Update is the entry point. It skips null widgets and busy dialog
 * states, and takes the action id from the widget's HwpCommand into the shared ActionId property
 * that every later hook reads. It then filters by update flag, sets enablement, and runs the
 * OnInit, OnVisible and OnUpdate hooks in that order on the enabled path. Subclasses override
 * those hooks to push engine values into specific widget kinds; the owner-draw list updaters
 * create placeholder images whose RequestSource event later draws the real bitmap and caption on
 * the WPF dispatcher.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HwpEngineWrapper;

namespace Hwp.Updater
{
    /// <summary>
    /// HwpFrame에서 사용하는 Widget Updater 클래스.
    /// </summary>
    class HwpUpdater : IUpdater
    {
        /// <summary>
        /// Action id of the widget being updated, set by Update from the HwpCommand before any hook
        /// runs; all hooks and helpers below read it, so an updater instance holds the id of
        /// whichever widget it last handled. It is left unchanged when the widget has no
        /// HwpCommand, and OnInitActionId is the hook where a subclass can set it instead.
        /// </summary>
        protected int ActionId { get; set; }

        #region IUpdater Members

        /// <summary>
        /// 컨트롤의 상태를 업데이트 한다.
        /// </summary>
        /// <param name="widget">업데이트 대상 위젯</param>
        /// <param name="flag">업데이터 구분</param>
        public virtual void Update(Widget widget, int flag)
        {
            // A null widget gets no update at all, not even enablement.
            if(widget == null)
            {
                return;
            }

            // Modal 또는 Modeless대화 상자 상태일 경우 수행하지 않는다.
            if(HwpApp.Instance.IsCrtBusy() != -1)
            {
                return;
            }

            // command stays null when CommandRef is not an HwpCommand; IsEnabled then still
            // decides through OnIsEnabled, which reads ActionId alone.
            HwpCommand command = null;
            // command 상태 변경
            if(widget.CommandRef is HwpCommand)
            {
                command = widget.CommandRef as HwpCommand;
                // ActionId is stored before the flag check, so it changes even when the flag
                // filter then returns early.
                ActionId = command.ActionId;  

                // command플래그가 Updater 실행 여부와 관련이 없으면 실행하지 않는다.
                if(IsUpdaterRun(flag, command.UpdateFlag) == false)
                {
                    return;
                }
            } 
            else
            {
                // Without an HwpCommand the previous ActionId is kept unless a subclass sets it
                // here; OnIsEnabled and OnUpdate then read that value.
                OnInitActionId();
            }

            // The assignment inside the condition writes the enablement onto the widget and tests
            // it in one step, so a disabled widget has IsEnabled = false before the early return.
            if((widget.IsEnabled = IsEnabled(command)) == false)
            {
                // A disabled widget still gets its visibility hook but skips OnInit and OnUpdate;
                // a List also loses its selection so no stale highlight remains.
                OnVisible(widget);
                // 위젯 선택상태를 해제한다.
                UnselectWidget(widget);
                return;
            }

            // CheckBox, Combo 등의 Init ( onupdate보다 초기에 실행 - Init에서 item추가 등 )
            OnInit(widget);
            // Visibility is applied after OnInit and before OnUpdate on the enabled path, matching
            // the order used for disabled widgets minus the init step.
            OnVisible(widget);

            // flag is passed on unchanged so overrides can vary by update kind; the base OnUpdate
            // does not read it.
            OnUpdate(widget, flag);
        }

        #endregion

        /// <summary>
        /// Default refresh: asks the current frame's proxy for the action's enabled and checked
        /// state and writes them back to the widget. isEnabled starts true and isChecked false, so
        /// those are the values applied if UpdateAction leaves the references untouched.
        /// </summary>
        protected virtual void OnUpdate(Widget widget, int flag)
        {
            if(widget == null)
            {
                return;
            }

            HwpViewerFrame frame = HwpViewerFrame.Instance.Current;
            bool isEnabled = true;
            bool isChecked = false;

            // frame을 통해서 action상태 받기
            frame.FrameProxy.UpdateAction(ActionId, ref isEnabled, ref isChecked);

            // UpdateAction에서 에러발생 시 -1이 return됨. -1이면 변경하지 않는다.
            if(ActionId > 0)
            {
                // Enablement is only overwritten for a positive ActionId; with ActionId 0 or -1
                // the value set earlier by Update stays, while the checked state below is still
                // written.
                widget.IsEnabled = isEnabled;
            }

            // Checkable Control의 체크상태로 Check상태 업데이트
            if(widget is ITalretecCheckable)
            {
                (widget as ITalretecCheckable).IsChecked = isChecked;
            }
        }

        /// <summary>
        /// Action에서의 Enable, disable 유무를 받아 오도록 정의
        /// 상속받는 Updater에서 재 정의하여 Enable, disable 예외처리.
        /// </summary>
        /// <returns></returns>
        protected virtual bool OnIsEnabled()
        {
            // Zero or negative ids mean no engine action, so the widget counts as enabled; for
            // example ActionId -1 returns true without querying the action manager.
            if(ActionId <= 0)
            {
                return true;
            }
            // For a positive id the engine's action manager decides.
            return HwpEngineWrapper.TalretecActionManager.GetInstance().IsEnabledAction(ActionId);
        }

        /// <summary>
        /// Widget visible 여부를 정의한다.
        /// </summary>
        /// <param name="widget">visible을 사용할 wiget</param>
        protected virtual void OnVisible(Widget widget)
        {
        }

        /// <summary>
        /// Update 초기에 실행해야하는 작업실행. 단순 Enabled와 관련된 작업은 포함하지 않는다.
        /// </summary>
        protected virtual void OnInit(Widget widget)
        {
        }

        /// <summary>
        /// Hook called by Update only when the widget's command is not an HwpCommand; the base does
        /// nothing, leaving ActionId at its previous value.
        /// </summary>
        protected virtual void OnInitActionId()
        {
        }

        /// <summary>
        /// Path from Update to the overridable OnIsEnabled; the decision rests on the ActionId that
        /// Update has already set.
        /// </summary>
        private bool IsEnabled(HwpCommand command)
        {
            return OnIsEnabled();
        }

        /// <summary>
        /// 위젯 선택상태를 해제한다.
        /// </summary>
        /// <param name="widget"></param>
        private void UnselectWidget(Widget widget)
        {
            if(widget == null)
            {
                return;
            }

            // Only List widgets have their selection reset; -1 means no selected item, the same
            // value OnInitList uses.
            if(widget is List)
            {
                (widget as List).SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Decides whether an update request applies to a command: a request flag of -1 runs every
        /// updater, otherwise UpdateFlag.IsContain compares the request flag with the command's
        /// UpdateFlag and Update returns early on false.
        /// </summary>
        private bool IsUpdaterRun(int flag, int checkFlag)
        {
            // -1이면 항상 실행
            if(flag == -1)
            {
                return true;
            }
            
            // 구분 flag와 command단 정의한 UpdateFlag가 일치하면 실행.
            if(UpdateFlag.IsContain(flag, checkFlag) == true)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Visible(Enabled(folder, label)) 에 Action값을 통한 Iscombo, List의 실행.
    /// </summary>
    class HwpFrameUpdater : HwpUpdater
    {
        /// <summary>
        /// Routes each value-carrying widget type to the frame proxy overload for that type; the
        /// first matching check wins, and only widgets matching none of them fall back to the base
        /// enabled/checked refresh.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwpFrame frame = HwpViewerFrame.Instance.Current;

            if(widget is Combo)
            {
                frame.FrameProxy.UpdateAction(ActionId, widget as Combo);
            }
            else if(widget is SpinCombo)
            {
                frame.FrameProxy.UpdateAction(ActionId, widget as SpinCombo);
            }
            else if(widget is Spin)
            {
                frame.FrameProxy.UpdateAction(ActionId, widget as Spin);
            }
            else if(widget is List)
            {
                frame.FrameProxy.UpdateAction(ActionId, widget as List);
            }
            else if(widget is ColorPicker)
            {
                ColorPicker colorPicker = widget as ColorPicker;
                if(colorPicker != null)
                {
                    // ColorPicker의 id가 등록되어 있지 않은 경우에는 Command의 이름을 대신 사용함.
                    string id = colorPicker.Id;
                    // An empty Id falls back to the command name as the key for recent colors; if
                    // both are empty, RecentColors is left as it was.
                    if(id.Length == 0)
                    {
                        id = ((Widget)colorPicker).CommandRef.Name;
                    }

                    if(id.Length != 0)
                    {
                        // Recent colors are looked up by application name plus this id.
                        colorPicker.RecentColors = HwpApp.RecentManager.GetColors(HwpApp.PathManager.AppName, id);
                    }

                    // The proxy update runs whether or not recent colors were loaded.
                    frame.FrameProxy.UpdateAction(ActionId, colorPicker);
                }
            }
            else if(widget is ColorButton)
            {
                frame.FrameProxy.UpdateAction(ActionId, widget as ColorButton);
            }
            else if(widget is Slider)
            {
                frame.FrameProxy.UpdateAction(ActionId, widget as Slider);
            }
            else
            {
                base.OnUpdate(widget, flag);
            }
        }
    }

    /// <summary>
    /// actionId에 부합하는 선택적Applicable인 list or Combo의 item을 index를 
    /// 결정하는 Updater
    /// </summary>
    class HwpSelectEditableUpdater : HwpUpdater
    {
        /// <summary>
        /// Only ITalretecSelectEditable widgets are touched; since the base OnUpdate is not called,
        /// no enabled/checked refresh happens here for any widget.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(!(widget is ITalretecSelectEditable))
            {
                return;
            }

            ITalretecSelectEditable editable = widget as ITalretecSelectEditable;
            // The index comes from the UI helper for ActionId and the group index derived from the
            // widget's Id.
            editable.SelectedIndex = OnGetSelectedIndex(editable.Id);
        }

        /// <summary>
        /// The base uses group 0 for every id; subclasses override it to pick another group for the
        /// selected-index query.
        /// </summary>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual int OnGetSelectedIndex(string id)
        {
            return HwpViewerFrame.Instance.Current.GetUIHelper().GetSelectedItemIndex(ActionId, OnGetGroupIndex(id));
        }
    }

    /// <summary>
    /// OwnerDraw Updater
    /// </summary>
    class HwpOwnerDrawUpdater : HwpUpdater
    {
        /// <summary>
        /// Tag stored on each placeholder image: the group index and data item from
        /// OwnerDrawingInfo plus the owning list's hash code, which is passed back to the frame
        /// when the real bitmap is requested.
        /// </summary>
        public class HwpOwnerDrawingInfo : OwnerDrawingInfo
        {
            public int Hash { get; private set; }

            public HwpOwnerDrawingInfo(int groupIndex, Data data, int hash) : base(groupIndex, data)
            {
                Hash = hash;
            }
        }

        /// <summary>
        /// Item image size in device-independent units; when ApplyDPI is set it is converted with
        /// CoordinateUtil.DipToPixel before asking the frame for a bitmap.
        /// </summary>
        protected int ImageWidth { get; set; }
        protected int ImageHeight { get; set; }
        /// <summary>
        /// Also selects the CreateFromHBitmap overload that takes explicit width and height when a
        /// drawn bitmap is wrapped.
        /// </summary>
        protected bool ApplyDPI { get; set; }

        /// <summary>
        /// Empty in this class: neither the base enabled/checked refresh nor any list filling runs;
        /// HwpListOwnerDrawUpdater supplies the list logic.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        /// <summary>
        /// Action id used for every drawing, caption and reset request; subclasses can return an id
        /// other than the widget's command id.
        /// </summary>
        protected virtual int OnGetActionId()
        {
            return ActionId;
        }

        /// <summary>
        /// Priority for the dispatcher work queued by ReOwnerDrawItem; Background lets
        /// higher-priority dispatcher work such as rendering and input run first.
        /// </summary>
        protected virtual System.Windows.Threading.DispatcherPriority GetDispatcherPriority()
        {
            return System.Windows.Threading.DispatcherPriority.Background;
        }

        /// <summary>
        /// When true, items needing a redraw get a fresh null image that draws on its next
        /// RequestSource; when false, the existing image is invalidated and redrawn at once through
        /// ReOwnerDrawItem.
        /// </summary>
        protected virtual bool IsOwnerDrawItemClear()
        {
            return true;
        }

        /// <summary>
        /// Returns a bitmap handle for one item, or IntPtr.Zero when there is no current frame;
        /// with ApplyDPI the width and height are sent in pixels, otherwise as stored.
        /// </summary>
        protected virtual IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int hash)
        {
            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return IntPtr.Zero;
            }

            if(ApplyDPI)
            {
                return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true), (int)CoordinateUtil.DipToPixel(ImageHeight, false), hash);
            }
            return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, hash);
        }

        /// <summary>
        /// Empty string when there is no frame, so this base version never returns null.
        /// </summary>
        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            if(HwpViewerFrame.Instance.Current == null)
            {
                return "";
            }
            return HwpViewerFrame.Instance.Current.GetOwnerDrawItemCaption(OnGetActionId(), groupIndex, itemIndex);
        }

        /// <summary>
        /// Base returns the stored ImageWidth unchanged; HwpListOwnerDrawUpdater writes the result
        /// back into ImageWidth at the start of each update.
        /// </summary>
        protected virtual int OnGetImageWidth(Widget widget)
        {
            return ImageWidth;
        }

        /// <summary>
        /// RequestSource handler on placeholder images: recovers the HwpOwnerDrawingInfo from the
        /// image Tag and schedules the drawing; a Tag of another type makes the direct cast throw.
        /// </summary>
        protected void Image_RequestSource(object sender, System.Windows.RoutedEventArgs e)
        {
            Image image = sender as Image;
            if(image == null || image.Tag == null)
            {
                return;
            }

            HwpOwnerDrawingInfo info = (HwpOwnerDrawingInfo)image.Tag;
            if(info == null)
            {
                return;
            }

            ReOwnerDrawItem(info);
        }

        /// <summary>
        /// Queues at most one drawing operation per image: if the image already holds a
        /// DispatcherOperation the call returns, and the Completed and Aborted handlers reset it so
        /// a later request can queue again.
        /// </summary>
        protected void ReOwnerDrawItem(HwpOwnerDrawingInfo info)
        { 
            // Without an image there is nowhere to store the operation, so nothing is queued.
            if(info.Data.Image == null)
            {
                return;
            }

            System.Windows.Threading.DispatcherOperation operation = info.Data.Image.DispatcherOperation;
            if(operation != null)
            {
                return;
            }

            // The lambda runs later on the application dispatcher at GetDispatcherPriority, so it
            // re-checks info and Data before use.
            info.Data.Image.DispatcherOperation = System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if(info == null || info.Data == null)
                {
                    return;
                }

                // A bitmap is only fetched when the image is marked invalid; a valid image keeps
                // its bitmap and only the caption is refreshed.
                if(info.Data.Image != null && !info.Data.Image.IsValid)
                {
                    // DataSourceIndex serves as the item index and the stored hash identifies the
                    // list to the frame.
                    IntPtr hBitmap = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex, info.Hash);
                    // A zero handle leaves the current image in place, still invalid.
                    if(hBitmap != IntPtr.Zero)
                    {
                        if(ApplyDPI)
                        {
                            // With ApplyDPI the bitmap was requested in pixels and is wrapped at
                            // the DIP size ImageWidth x ImageHeight.
                            info.Data.Image = Image.CreateFromHBitmap(HwpApp.ControlEngine, hBitmap, ImageWidth, ImageHeight);
                        }
                        else
                        {
                            info.Data.Image = Image.CreateFromHBitmap(HwpApp.ControlEngine, hBitmap);
                        }
                    }
                }

                // Trailing newlines are removed from the caption; a null caption keeps the
                // previous one.
                string caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                if(caption != null)
                {
                    info.Data.Caption = caption.TrimEnd('\n');
                }
            }), GetDispatcherPriority());

            // The handlers are attached after BeginInvoke returns; both reset the image's
            // operation so ReOwnerDrawItem's guard lets the next request through.
            info.Data.Image.DispatcherOperation.Aborted += new EventHandler((obj, args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            });
            info.Data.Image.DispatcherOperation.Completed += new EventHandler((obj, args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            });
        }
    }

    /// <summary>
    /// Owner-draw updater for List widgets: items are backed by lazily drawn images, and the item
    /// count, group index and selected index come from the UI helper unless a subclass marks the
    /// list as a recent list.
    /// </summary>
    class HwpListOwnerDrawUpdater : HwpOwnerDrawUpdater
    {
        /// <summary>
        /// Two paths: an empty list (possibly just cleared by OnCheckItemCount) is rebuilt with one
        /// placeholder per item; otherwise only items the frame reports as needing a reset are
        /// redrawn. The selected index is set at the end on both paths.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(widget == null)
            {
                return;
            }

            List list = widget as List;
            if(list == null)
            {
                return;
            }

            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return;
            }

            // ImageWidth is refreshed first because placeholder creation and the pixel sizes below
            // read it.
            ImageWidth = OnGetImageWidth(widget);

            // A count mismatch clears the list, which sends it down the rebuild path; for example
            // 5 items shown but 7 reported gives an empty list and then 7 new placeholders.
            OnCheckItemCount(list);

            if(list.Count == 0)
            {
                OnInitList(list);
                int itemCount = OnGetItemCount(list.Id);
                // Each placeholder is a null image of ImageWidth x ImageHeight; its bitmap is
                // drawn only when the image raises RequestSource.
                DataSource source = new DataSource(HwpApp.ControlEngine);
                for(int i = 0; i < itemCount; i++)
                {
                    Data data = new Data();
                    data.Image = Image.CreateNullImage(HwpApp.ControlEngine, ImageWidth, ImageHeight);
                    // The group index and the list's hash code travel in the Tag to the later
                    // GetOwnerDrawItem call.
                    data.Image.Tag = new HwpOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, list.GetHashCode());
                    data.Image.RequestSource += new System.Windows.RoutedEventHandler(Image_RequestSource);
                    source.Add(data);
                }

                // The source is assigned only after all items are added.
                list.ItemsSource = source;
            }
            else
            {
                // itemIndex tracks each item's position in ItemsSource and is incremented on both
                // branches, so the stored positions match GetAt below.
                int itemIndex = 0;
                System.Collections.ArrayList updateIndex = new System.Collections.ArrayList();

                foreach(Data data in list.ItemsSource)
                {
                    int hash = list.GetHashCode();
                    int actionId = OnGetActionId();
                    int groupIndex = OnGetGroupIndex(list.Id);
                    // Under ApplyDPI the reset check receives pixel sizes, the same sizes
                    // OnGetDrawItem uses when drawing.
                    int imageWidth = (ApplyDPI == true) ? (int)CoordinateUtil.DipToPixel(ImageWidth, true) : ImageWidth;
                    int imageHeight = (ApplyDPI == true) ? (int)CoordinateUtil.DipToPixel(ImageHeight, false) : ImageHeight;

                    // listview에서의 update는 해당 hash와 postion은 listview에 새로 표시되는 데이터만 갱신한다. 
                    // 따라서 그리기 데이터가 있다면 update하면 안되고 갱신 필요시 그리기 데이터를 없애고 다시 갱신해야한다.
                    // 있다면 update 하지 않고 item position을 정해준다.
                    // item position을 참조하여 해당 item의 owner draw 이미지를 갱신해준다.
                    // 그리기 데이터가 없다면 갱신할 수 없으니 item에서 새로 그려지는 OwberDraw Call 을 대기해야 한다.
                    if(frame.IsResetOwnerDraw(actionId, groupIndex, itemIndex, imageWidth, imageHeight, hash) == false)
                    {
                        itemIndex++;
                        continue;
                    }

                    // 위 조건에서 넘어온 item.
                    // update 해야하므로 DataSourceIndex(ItemIndex) position을 저장
                    updateIndex.Add(itemIndex);
                    itemIndex++; // 위치증가

                    // A still-pending draw for an item being reset gets the same reset the
                    // Completed and Aborted handlers perform.
                    if(data.Image.DispatcherOperation != null && data.Image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Pending)
                    {
                        Image.ResetDispatcherOperation(data.Image);
                    }
                }

                // Positions collected above are handled in a second loop, after enumeration of
                // ItemsSource has finished.
                foreach(int ii in updateIndex)
                {
                    // A null entry at a stored position is skipped.
                    Data data = list.ItemsSource.GetAt(ii);
                    if(data != null)
                    {
                        if(IsOwnerDrawItemClear())
                        {
                            data.Image = Image.CreateNullImage(HwpApp.ControlEngine, ImageWidth, ImageHeight);
                            data.Image.Tag = new HwpOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, list.GetHashCode());
                            data.Image.RequestSource += new System.Windows.RoutedEventHandler(Image_RequestSource);
                        }
                        else
                        {
                            // Marking the image invalid makes ReOwnerDrawItem fetch a new bitmap
                            // instead of refreshing only the caption.
                            data.Image.IsValid = false;
                            data.Image.Tag = new HwpOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, list.GetHashCode());
                            ReOwnerDrawItem(data.Image.Tag as HwpOwnerDrawingInfo);
                        }
                    }
                } // foreach
            }

            // Runs on both paths, so selection follows the engine after a rebuild or a partial
            // redraw; recent lists get -1.
            list.SelectedIndex = OnGetSelectedIndex(list.Id);
        }

        /// <summary>
        /// Clears the list whenever its count differs from the expected count, including when the
        /// expected count drops to 0.
        /// </summary>
        protected virtual void OnCheckItemCount(List list)
        {
            if(list.Count != OnGetItemCount(list.Id))
            {
                list.Clear();
            }
        }

        /// <summary>
        /// Called just before rebuilding an empty list; -1 clears any selection.
        /// </summary>
        protected virtual void OnInitList(List list)
        {
            if(list != null)
            {
                list.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returns 0 when there is no frame or UI helper, which leaves a rebuilt list empty. Recent
        /// lists take their count from OnGetRecentItemCount, others from the UI helper for ActionId
        /// and the id's group.
        /// </summary>
        protected virtual int OnGetItemCount(string id)
        {
            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return 0;
            }
            
            HwpAppModule.HwpUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return 0;
            }

            // List 개수를 채운다.
            int itemCount = 0;
            
            if(OnIsRecentList())
            {
                itemCount = OnGetRecentItemCount(id);
            }
            else
            {
                // 컨트롤의 이미지를 다시 받아온다.
                itemCount = uiHelper.GetItemCount(ActionId, OnGetGroupIndex(id));
            }

            return itemCount;
        }

        /// <summary>
        /// 최근에 사용한 리스트인지 대한 정보를 얻어온다
        /// </summary>
        /// <returns></returns>
        protected virtual bool OnIsRecentList()
        {
            return false;
        }

        protected virtual int OnGetRecentItemCount(string id)
        {
            return 0;
        }

        /// <summary>
        /// Used for the item count, the placeholder tags and the selected index, so an override
        /// changes which group is counted, drawn and selected.
        /// </summary>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        /// <summary>
        /// -1 (no selection) when there is no frame or helper, and for every recent list.
        /// </summary>
        protected virtual int OnGetSelectedIndex(string id)
        {
            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return -1;
            }
            
            HwpAppModule.HwpUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return -1;
            }

            if(OnIsRecentList())
            {
                return -1;
            }

            return uiHelper.GetSelectedItemIndex(ActionId, OnGetGroupIndex(id));
        }
    }

    /// <summary>
    /// Recent numbering list: items come from the recent manager's numbering entries for the list's
    /// Id instead of the UI helper, and each item is a RecentData that remembers its group and item
    /// index.
    /// </summary>
    class HwpRecentNumberingListOwnerDrawUpdater : HwpListOwnerDrawUpdater
    {
        /// <summary>
        /// Replaces the list-owner-draw update entirely. If the count differs from the entries, the
        /// list is cleared and every bitmap is drawn at once; if counts match, only positions whose
        /// stored pair differs are redrawn, e.g. entries (1,2),(0,5) against items (1,2),(0,4)
        /// redraw only the second. No selected index is set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(widget == null)
            {
                return;
            }

            List list = widget as List;
            if(list == null)
            {
                return;
            }

            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return;
            }

            System.Collections.Generic.List<Hwp.Dlg.HwpDlgRecentManager.NumberingItem> numbering = HwpApp.RecentManager.GetNumbering(list.Id);

            // The list's hash code identifies it in each draw request.
            int hash = list.GetHashCode();

            if(list.Count != numbering.Count)
            {
                list.Clear();

                foreach(Hwp.Dlg.HwpDlgRecentManager.NumberingItem item in numbering)
                {
                    int groupIndex = item.GroupIndexToInt();
                    int itemIndex = item.ItemIndexToInt();

                    // 이미지로 표시될 번호를 매길 헤더정보(paraHead의 Numbering, BulletShapeInfo)를 Hwp Application으로 전달
                    IntPtr drawItem = frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, hash);
                    // Bitmaps are drawn immediately at ImageWidth x ImageHeight as given, with no
                    // DPI conversion and no placeholder.
                    Image image = Image.CreateFromHBitmap(HwpApp.ControlEngine, drawItem);

                    // Group and item indices are kept on the RecentData so the same-count branch
                    // can detect changed entries.
                    list.Add(new RecentData(null, image, item.GroupIndexToInt(), item.ItemIndexToInt()));
                }
            }
            else
            {
                for(int i = 0; i < numbering.Count; i++)
                {
                    // This branch relies on the list holding RecentData items as created above; an
                    // item of another type gives a null recent.
                    RecentData recent = list.GetItemAt(i) as RecentData;

                    if(!numbering[i].IsEqual(recent.GroupIndex, recent.ItemIndex))
                    {
                        int groupIndex = numbering[i].GroupIndexToInt();
                        int itemIndex = numbering[i].ItemIndexToInt();

                        // 이미지로 표시될 번호를 매길 헤더정보(paraHead의 Numbering, BulletShapeInfo)를 Hwp Application으로 전달
                        IntPtr drawItem = frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, hash);

                        (list.GetItemAt(i) as Data).Image = Image.CreateFromHBitmap(HwpApp.ControlEngine, drawItem);

                        (list.GetItemAt(i) as RecentData).GroupIndex = numbering[i].GroupIndexToInt();
                        (list.GetItemAt(i) as RecentData).ItemIndex = numbering[i].ItemIndexToInt();
                    }
                }
            }
        }

        /// <summary>
        /// 최근에 사용한 리스트인지 대한 정보를 얻어온다
        /// </summary>
        /// <returns></returns>
        protected override bool OnIsRecentList()
        {
            // Makes OnGetItemCount use OnGetRecentItemCount and OnGetSelectedIndex return -1.
            return true;
        }

        protected virtual int OnGetGroupIndex(int num)
        {
            return 0;
        }

        protected virtual int OnGetItemIndex(int num)
        {
            return num;
        }
    }

    /// <summary>
    /// Sets only the checked state, from the UI helper for ActionId; enablement is not refreshed
    /// here as it is in the base OnUpdate.
    /// </summary>
    class HwpCheckableUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Widgets that are not checkable are left unchanged.
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if(checkable == null)
            {
                return;
            }

            checkable.IsChecked = OnIsChecked();
        }

        /// <summary>
        /// Returns false when there is no current frame.
        /// </summary>
        protected virtual bool OnIsChecked()
        {
            // 구체적인 판단이 필요한 updater 는 updater 로 따로 class 생성
            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return false;
            }

            return frame.GetUIHelper().IsCheckedAction(ActionId);
        }
    }
    
    /// <summary>
    /// Checked when the workspace item with WorkspaceId exists in the frame window's workspace
    /// manager and is shown; any missing link or other visibility yields false.
    /// </summary>
    class HwpWorkspaceCheckedUpdater : HwpCheckableUpdater
    {
        /// <summary>
        /// Key passed to WorkspaceManager.Find, together with true, to locate the workspace item.
        /// </summary>
        protected string WorkspaceId { get; set; }

        protected override bool OnIsChecked()
        {
            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return false;
            }

            FrameWindow window = frame.FrameWindow;
            if(window == null)
            {
                return false;
            }

            WorkspaceItem workspaceItem = window.WorkspaceManager.Find(WorkspaceId, true) as WorkspaceItem;
            if(workspaceItem == null)
            {
                return false;
            }

            if(workspaceItem.VisibilityStatus != AttrType.Visibility.Show)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Shows a color from the global parameter set of the type given at construction, with the
    /// handled-color scheme attached as its scheme reference.
    /// </summary>
    class HwpColorButtonUpdater : HwpUpdater
    {
        /// <summary>
        /// Parameter type chosen at construction and read on every update.
        /// </summary>
        private HwpAppModule.ParameterType parameterType;

        public HwpColorButtonUpdater(HwpAppModule.ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if(widget == null)
            {
                return;
            }

            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return;
            }

            HwpAppModule.HwpUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return;
            }

            ColorButton colorButton = null;
            if(widget is ColorButton)
            {
                colorButton = widget as ColorButton;
            }

            if(colorButton == null)
            {
                return;
            }


            // The global parameter set for parameterType is converted into the ColorInfo the
            // button will show.
            Talretec.Controls.Widgets.ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(uiHelper.GetGlobalParameterSet(parameterType));

            // ColorInfo에 테마 이미지도 출력할 수 있도록 ColorSchemeRef에 자취 색상을 출력할 수 있도록 하고 있음.
            BriraTor.TalretecParameterSet handledColorParamSet = uiHelper.GetParameterSet(HwpAppModule.ParameterType.ID_DHD_PARA_HANDLED_COLOR, -1, -1);
            // The handled-color set is optional; when present it is converted to a scheme,
            // attached to the color info if one exists, and then disposed.
            if(handledColorParamSet != null)
            {
                Talretec.Controls.Widgets.ColorScheme handledColorScheme = ParameterSetUtil.ToColorScheme(handledColorParamSet);
                
                if(colorInfo != null)
                {
                    colorInfo.ColorSchemeRef = handledColorScheme;
                }
                
                handledColorParamSet.Dispose();
                handledColorParamSet = null;
            }

            // Assigned even when ToColorInfo returned null.
            colorButton.ColorInfo = colorInfo;
        }
    }

    /// <summary>
    /// Fills a color picker in order: the button setup hook, recent colors, the handled-color
    /// scheme, then the current color from the parameter set for parameterType.
    /// </summary>
    class HwpColorPickerUpdater : HwpUpdater
    {
        private HwpAppModule.ParameterType parameterType;

        public HwpColorPickerUpdater(HwpAppModule.ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if(widget == null)
            {
                return;
            }

            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return;
            }

            HwpAppModule.HwpUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return;
            }

            ColorPicker colorPicker = widget as ColorPicker;
            if(colorPicker == null)
            {
                return;
            }

            // 색상 버튼 설정.
            OnSetColorButton(colorPicker);

            // 이전 색상.
            colorPicker.RecentColors = HwpApp.RecentManager.GetColors(HwpApp.PathManager.AppName, null);

            // ColorInfo에 테마 이미지도 출력할 수 있도록 ColorSchemeRef에 자취 색상을 출력할 수 있도록 하고 있음.
            BriraTor.TalretecParameterSet handledColorParamSet = uiHelper.GetParameterSet(HwpAppModule.ParameterType.ID_DHD_PARA_HANDLED_COLOR, -1, -1);
            // When present, the scheme replaces the picker's ColorScheme before the current color
            // is read, so the reference set below points at it.
            if(handledColorParamSet != null)
            {
                Talretec.Controls.Widgets.ColorScheme handledColorScheme = ParameterSetUtil.ToColorScheme(handledColorParamSet);
                colorPicker.ColorScheme = handledColorScheme;
                
                handledColorParamSet.Dispose();
                handledColorParamSet = null;
            }
            
            // 현재 색상.
            Talretec.Controls.Widgets.ColorInfo colorInfo = OnGetColorInfo();
            if(colorInfo != null)
            {
                // 색상.
                colorPicker.CurrentColor = colorInfo;
                // The color info gets the picker's scheme: the handled scheme when one was found
                // above, otherwise whatever scheme the picker already had.
                colorInfo.ColorSchemeRef = colorPicker.ColorScheme;
            }
        }

        /// <summary>
        /// Reads the parameter set for parameterType through GetParameterSet with -1, -1, converts
        /// it and disposes it; returns null when the frame, helper or set is missing.
        /// </summary>
        protected virtual Talretec.Controls.Widgets.ColorInfo OnGetColorInfo()
        {
            HwpFrame frame = HwpViewerFrame.Instance.Current;
            if(frame == null)
            {
                return null;
            }

            HwpAppModule.HwpUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return null;
            }
            
            // 글로벌 인자를 얻어온다.
            Talretec.Controls.Widgets.ColorInfo colorInfo = null;
            BriraTor.TalretecParameterSet paramset = uiHelper.GetParameterSet(parameterType, -1, -1);
            if(paramset != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(paramset);

                paramset.Dispose();
                paramset = null;
            }

            return colorInfo;
        }

        /// <summary>
        /// Empty hook run first in OnUpdate, for subclasses that configure the picker's button.
        /// </summary>
        protected virtual void OnSetColorButton(Talretec.Controls.Widgets.ColorPicker colorPicker)
        {
        }
    }

    /// <summary>
    /// Online-service widget: disabled outright when the engine property marks online service as
    /// disabled, and hidden when the framework has the DisableOnlineService option.
    /// </summary>
    class DisableOnlineSeviceUpdater : HwpUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Called by the base Update on both the enabled and disabled paths, so visibility follows
        /// the option either way.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if(IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }

        /// <summary>
        /// When the engine property is set, only IsEnabled = false is applied; the busy check, flag
        /// filter, hooks and visibility update are all skipped.
        /// </summary>
        public override void Update(Widget widget, int flag)
        {
            // Starts false, so if GetProperty leaves it untouched the normal update runs.
            bool flag_ = false;

            // 엔진에서 온라인 서비스 Hide 속성이 세팅되었는지 확인한다.
            HwpEngineWrapper.HwpEngineSiteCli.GetInstance().GetProperty((int)HwpEngineWrapper.HwpEngineSite.PROP_ONLINE_SERVICE_DISABLED, ref flag_);
            if(flag_)
            {
                widget.IsEnabled = false;
                return;
            }

            base.Update(widget, flag);
        }

        /// <summary>
        /// Hidden only when the framework reports the DisableOnlineService option.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            Framework framework = widget.Engine.Framework;
            if(framework.IsOption("DisableOnlineService"))
            {
                return false;
            }
            return true;
        }
    }

    // ************************ 상태바 관련
    class StatusBarPageInfoUpdater : HwpUpdater
    {
        /// <summary>
        /// Status bar page info: skipped while the PageInfo item is hidden; otherwise the command's
        /// own ActionId, not the ActionId property, is passed with the widget as a Button to the
        /// frame proxy.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("PageInfo") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            // Btn is null when the widget is not a Button and is passed on as it is.
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern as the page info updater, keyed on the ColumnNo status bar item.
    /// </summary>
    class StatusBarColumnNoUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("ColumnNo") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern, keyed on the LineInfo status bar item.
    /// </summary>
    class StatusBarLineInfoUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("LineInfo") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern, keyed on the CharUnit status bar item.
    /// </summary>
    class StatusBarCharUnitUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("CharUnit") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern, keyed on the CharacterInfo status bar item.
    /// </summary>
    class StatusBarCharacterInfoUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("CharacterInfo") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern, keyed on the ControlInfo status bar item.
    /// </summary>
    class StatusBarControlInfoUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("ControlInfo") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern, keyed on the ViewType status bar item.
    /// </summary>
    class StatusBarViewTypeUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("ViewType") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }

    /// <summary>
    /// Same pattern, keyed on the Over status bar item.
    /// </summary>
    class StatusBarOverUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwpViewerFrame.Instance.Current.StatusbarManager.GetVisible("Over") == false)
            {
                return;
            }

            if(widget == null || !(widget.CommandRef is HwpCommand))
            {
                return;
            }

            HwpCommand command = widget.CommandRef as HwpCommand;
            Button Btn = widget as Button;
            HwpViewerFrame.Instance.Current.FrameProxy.UpdateAction(command.ActionId, Btn);
        }
    }
}
