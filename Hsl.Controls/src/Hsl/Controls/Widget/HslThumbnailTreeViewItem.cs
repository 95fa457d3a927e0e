/*
 * A WPF tree item container for a thumbnail tree keeps a bindable selected flag in step with the
 * SelectedItems of the HslThumbnailTreeViewCtrl that encloses it, and turns mouse presses into
 * calls on that control. When the template is applied, the item picks up its header presenter and
 * border parts and attaches Loaded, Unloaded and SizeChanged handlers; Dispose detaches them and
 * drops the part references. A mouse press is hit-tested against the header's bounds, measured in
 * this item's own coordinates. Inside the header it becomes an item press; outside it becomes an
 * insert-cursor request, placed relative to this item (for layouts) or to its child layouts (for
 * masters). A right-button release opens a context menu chosen by item kind, and height changes
 * switch display flags on master data items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;

using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Child containers are created as this same type, so each nested level gets the same handlers,
    /// and ParentTreeView can climb through them to the control.
    /// </summary>
    public class HslThumbnailTreeViewItem : TreeViewItem, IDisposable
    {
        /// <summary>
        /// 選択されているアイテムであるかどうか
        /// </summary>
        public static readonly DependencyProperty IsItemSelectedProperty =
            DependencyProperty.Register("IsItemSelected", typeof(bool), typeof(HslThumbnailTreeViewItem), new PropertyMetadata(false, new PropertyChangedCallback(OnIsItemSelectedPropertyChanged)));

        /// <summary>
        /// 選択されているアイテムであるかどうかの、トリガーイベントをロックする
        /// 巡回しないようにトリガーイベントをロックする
        /// </summary>
        public bool IsEventLock
        {
            // When true, OnIsItemSelectedPropertyChanged returns at once, so setting
            // IsItemSelected then changes only the property and leaves the parent control's
            // SelectedItems as it was; the summary describes this as a lock that keeps the change
            // from going round in a loop.
            get;
            set;
        }

        /// <summary>
        /// 選択されているアイテムであるかどうか
        /// </summary>
        public bool IsItemSelected
        {
            // A wrapper over the dependency property; WPF runs the change callback only when a set
            // actually changes the stored value.
            get { return (bool)GetValue(IsItemSelectedProperty); }
            set { SetValue(IsItemSelectedProperty, value); }
        }

        public ItemsControl ParentItemsControl
        {
            get
            {
                // Returns the ItemsControl that generated this container: the parent tree item for
                // nested items, the tree control for top-level ones, or null when no generator
                // owns it.
                return ItemsControl.ItemsControlFromItemContainer(this);
            }
        }

        public HslThumbnailTreeViewCtrl ParentTreeView
        {
            get
            {
                // Climbs one owner level per step, and the first owner that is an
                // HslThumbnailTreeViewCtrl is returned. For a layout under a master, the first
                // owner is the master item and the second is the control. The walk is repeated on
                // every read of the property.
                for (ItemsControl i = ParentItemsControl; i != null; i = ItemsControl.ItemsControlFromItemContainer(i))
                {
                    HslThumbnailTreeViewCtrl outerSurface = i as HslThumbnailTreeViewCtrl;
                    if (outerSurface != null)
                    {
                        return outerSurface;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// ContentPresenter
        /// </summary>
        public ContentPresenter Content
        {
            // Set in OnApplyTemplate from the PART_Header part; it is null before then, or when
            // the template has no such ContentPresenter, and the mouse handlers return early in
            // that case.
            get;
            set;
        }

        /// <summary>
        /// Contentのボーダー
        /// </summary>
        public Border ContentBorder
        {
            // Set from PART_Border in OnApplyTemplate and cleared by Dispose.
            get;
            set;
        }

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static HslThumbnailTreeViewItem()
        {
            // Makes WPF look up the default style keyed by this type, so the template that
            // supplies PART_Header and PART_Border comes from that style rather than
            // TreeViewItem's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslThumbnailTreeViewItem), new FrameworkPropertyMetadata(typeof(HslThumbnailTreeViewItem)));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HslThumbnailTreeViewItem()
            : base()
        {
            // Starts unlocked, so selection changes reach the parent control's SelectedItems by
            // default.
            this.IsEventLock = false;
        }

        #region IDisposable メンバ
        /// <summary>
        /// 破棄処理済みかどうか
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// インスタンスを破棄する
        /// <remarks>このメソッドには継承先でやらなければならない処理はありません。</remarks>
        /// </summary>
        public void Dispose()
        {
            // Passes true so the handlers are detached and the part references dropped; any later
            // call does nothing because of the disposed flag.
            Dispose(true);
        }

        /// <summary>
        /// インスタンスを破棄する ※継承先でオーバーライドするためのメソッドです。
        /// ※このメソッドをオーバーライドする際は、必ずベースクラスのメソッドをコールしてください。
        /// </summary>
        /// <param name="disposing">マネージ リソースを解放する場合 true、解放しない場合は false</param>
        protected virtual void Dispose(bool disposing)
        {
            // Once disposed, every later call returns here.
            if (this.disposed)
            {
                return;
            }

            // With false, nothing is detached or cleared, and the instance is only marked as
            // disposed.
            if (disposing)
            {
                //イベント登録解除
                UnregisterEvent();

                //マネージオブジェクトの解放
                this.Content = null;
                this.ContentBorder = null;
            }

            //破棄処理済みとする
            this.disposed = true;
        }
        #endregion

        /// <summary>
        /// IsItemSelectedプロパティが変わったイベント
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnIsItemSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The static callback receives its owner as a DependencyObject, so it is cast back
            // before the instance state is read.
            HslThumbnailTreeViewItem treeItem = d as HslThumbnailTreeViewItem;
            if (treeItem == null)
            {
                return;
            }

            //変更トリガーイベントをロックしているかどうか
            if (treeItem.IsEventLock)
            {
                // While locked, the property keeps its new value but the control's collection is
                // not touched.
                return;
            }

            //TreeViewの取得
            if (treeItem.ParentTreeView == null)
            {
                // Items not yet inside a tree control just keep the value. Past this check, true
                // adds this container to SelectedItems and false removes it.
                return;
            }

            //選択状態の反映
            if ((bool)e.NewValue)
            {
                //TreeViewの選択を追加する
                treeItem.ParentTreeView.SelectedItems.Add(treeItem);
            }
            else
            {
                //TreeViewの選択から削除する
                treeItem.ParentTreeView.SelectedItems.Remove(treeItem);
            }
        }

        /// <summary>
        /// アンロード処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslThumbnailListBoxItem_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Loaded処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslThumbnailListBoxItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded once RegisterEvent has attached it; data that is not an
            // HslThumbnailTreeItem ends the handler.
            if (this.DataContext == null)
            {
                return;
            }

            HslThumbnailTreeItem item = this.DataContext as HslThumbnailTreeItem;
            if (item == null)
            {
                return;
            }

            //読み込まれたアイテムの処理
            if (item.IsLayout)
            {
                // Only layout items are reported to the control's LoadedItem; master items skip
                // this call.
                this.ParentTreeView.LoadedItem(item);
            }

            //アニメーション処理開始
            if (item.IsAnimationEffect)
            {
                // Fades the item in, animating its opacity from 0 to 1 over half a second, each
                // time Loaded fires while IsAnimationEffect is set.
                DoubleAnimation opacityAnimation = new DoubleAnimation();
                opacityAnimation.From = 0.0;
                opacityAnimation.To = 1.0;
                opacityAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                
                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(opacityAnimation);
                
                Storyboard.SetTarget(storyboard, this);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(TreeViewItem.OpacityProperty));
                
                // With the default HoldEnd fill behaviour, opacity stays held at 1.0 after the
                // animation ends.
                storyboard.Begin(this);
            }
        }

        /// <summary>
        /// テンプレートが設定されたとき
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call comes first so that the template's parts exist before they are looked
            // up.
            base.OnApplyTemplate();

            // The as casts give null for a missing or differently typed part rather than throwing.
            this.Content = this.GetTemplateChild("PART_Header") as ContentPresenter;
            // The handlers attached next depend on Content: the SizeChanged handler reads
            // Content.ActualHeight.
            this.ContentBorder = this.GetTemplateChild("PART_Border") as Border;

            //イベント登録
            RegisterEvent();
        }

        /// <summary>
        /// 子アイテムのコンテナとして作成するインスタンス
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Generated children use this type, so nested master and layout items behave the same
            // way.
            return new HslThumbnailTreeViewItem();
        }

        /// <summary>
        /// アイテムが独自のコンテナ要素かどうかを判定します。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already HslThumbnailTreeViewItem serve as their own containers; any
            // other item gets a generated one.
            return (item is HslThumbnailTreeViewItem);
        }

        /// <summary>
        /// マウスが横切る場合の処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
        }

        /// <summary>
        /// マウスをクリックしたときの処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            //親TreeView が無ければ
            if (this.ParentTreeView == null)
            {
                // Early returns leave the event unhandled; only a press with a parent control,
                // data and a header reaches the end of the method, where Handled is set.
                return;
            }

            //データが無ければ
            HslThumbnailTreeItem item = this.DataContext as HslThumbnailTreeItem;
            if (item == null)
            {
                return;
            }

            //コンテンツが無ければ
            if (this.Content == null)
            {
                // GetItemRect returns the header's bounds in this item's coordinates, the same
                // space as e.GetPosition(this), so the two can be compared directly.
                return;
            }

            //コンテンツの描画座標を求める
            Rect itemRect = this.GetItemRect(this.Content);

            //マウスの座標
            Point mousePoint = e.GetPosition(this);

            //Load NG対応 Image Pane を取得できたら、ボーダー部分を取得する 厳密には、ボーダー部分は取れていなくてラベル部分を含んでいる
            Visual imagePane = HslSearchControl.GetDescendantByName(this.Content, "ImagePane");
            // A descendant named ImagePane narrows only the vertical hit range. Its Y and Height
            // replace the header's while X and Width are kept, so a header at (0,0,200,120) with
            // the pane at y 10, height 90 becomes (0,10,200,90).
            if (imagePane != null)
            {
                //描画矩形
                Rect borderRect = this.GetItemRect(imagePane as UIElement);
                //ボーダー
                itemRect.Y = borderRect.Y;
                itemRect.Height = borderRect.Height;
            }

            //コンテンツ領域内のクリックの場合
            if (itemRect.Contains(mousePoint))
            {
                //アイテムを処理
                this.ParentTreeView.OnMouseButtonDown(item, e);
            }
            else
            {
                //レイアウトを選択する場合
                if (item.IsLayout)
                {
                    //選択領域
                    Rect selectedRect = itemRect;
                    // A press on a layout outside its hit rect becomes an insert-cursor request.
                    // The band spans the control's full width and is grown 10 px above and below,
                    // so a rect with Y 10 and height 90 gives a band from Y 0 to 110.
                    selectedRect.X = 0;
                    selectedRect.Width = this.ParentTreeView.ActualWidth;
                    selectedRect.Inflate(0.0, 10.0);

                    //選択領域内かどうか
                    if (selectedRect.Contains(mousePoint))
                    {
                        //挿入位置を取得する
                        bool isAfter = true;
                        // isAfter stays true for presses above the rect's bottom edge, and turns
                        // false only below it. In the example above, Y 100 to 110 passes false,
                        // while Y 0 to 10 and the side areas pass true.
                        if (itemRect.Bottom < mousePoint.Y)
                        {
                            isAfter = false;
                        }

                        //アイテムを処理
                        this.ParentTreeView.OnMouseDownInsertCursor(this.ParentTreeView.GetInsertIndex(item, isAfter));
                    }
                }
                else
                {
                    //----------------
                    //
                    //マスターの領域かどうかを調べる Master領域内クリックの場合
                    //
                    //----------------
                    if (itemRect.Y > mousePoint.Y)
                    {
                        //アイテムを処理
                        this.ParentTreeView.OnMouseDownInsertCursor(this.ParentTreeView.GetInsertIndex(item, true));
                    }
                    else
                    {
                        //----------------
                        //
                        //レイアウトを調べる
                        //
                        //----------------
                        foreach (var layout in item.Layouts)
                        {
                            //レイアウトのコントロールを取得する
                            HslThumbnailTreeViewItem layoutItem = this.GetChildItem(layout);
                            // For a master pressed outside its hit rect, a point above the rect's
                            // top asks for the index with true. Otherwise each child layout's band
                            // is tried in turn. Children with no generated container or header are
                            // skipped, so if none match, nothing is requested but the event is
                            // still marked handled.
                            if (layoutItem == null || layoutItem.Content == null)
                            {
                                continue;
                            }
                            // The child's header is measured against this item as well, so its
                            // rect shares the space of mousePoint.
                            Rect layoutItemRect = this.GetItemRect(layoutItem.Content);

                            //選択領域
                            Rect selectedRect = layoutItemRect;
                            selectedRect.X = 0;
                            selectedRect.Width = this.ParentTreeView.ActualWidth;
                            selectedRect.Inflate(0.0, 10.0);

                            //選択領域内かどうか
                            if (selectedRect.Contains(mousePoint))
                            {
                                //挿入位置を取得する
                                bool isAfter = true;
                                // The same isAfter rule as above, taken against the layout's own
                                // rect; the index is then asked for the layout rather than the
                                // master.
                                if (layoutItemRect.Bottom < mousePoint.Y)
                                {
                                    isAfter = false;
                                }

                                //アイテムを処理
                                this.ParentTreeView.OnMouseDownInsertCursor(this.ParentTreeView.GetInsertIndex(layout, isAfter));
                                // Stops at the first match; the ±10 px bands of neighbouring
                                // layouts can overlap, and the earlier layout in Layouts wins
                                // there.
                                break;
                            }
                        }
                    }
                }
            }

            //対処済みとする
            e.Handled = true;
        }

        /// <summary>
        /// マウスの右ボタンリリースの処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            //親TreeView が無ければ
            if (this.ParentTreeView == null)
            {
                // Unlike OnMouseDown, every early exit here passes the event to the base handler.
                base.OnMouseRightButtonUp(e);
                return;
            }

            //ドラッグカーソルを表示しているとき
            if (this.ParentTreeView.IsCancelDrag)
            {
                //キャンセルをフラグを初期化する
                this.ParentTreeView.IsCancelDrag = false;

                //対処済みとする
                e.Handled = true;
                // While the control's IsCancelDrag is set, this release only clears the flag and
                // consumes the event, so no menu is shown.
                return;
            }

            //データが無ければ
            HslThumbnailTreeItem item = this.DataContext as HslThumbnailTreeItem;
            if (item == null)
            {
                base.OnMouseRightButtonUp(e);
                return;
            }

            //コンテンツが無ければ
            if (this.Content == null)
            {
                base.OnMouseRightButtonUp(e);
                return;
            }

            //コンテンツの描画座標を求める
            Rect itemRect = this.GetItemRect(this.Content);

            //マウスの座標
            Point mousePoint = e.GetPosition(this);

            //コンテンツの領域外ののクリックなら
            if (!itemRect.Contains(mousePoint))
            {
                // This uses the header's full rect with no ImagePane narrowing; a release outside
                // it goes to the base handler.
                base.OnMouseRightButtonUp(e);
                return;
            }

            //右クリックで選択した対象アイテムタイプ
            SelectItemType itemType = SelectItemType.MasterThumbnail;
            // The menu kind defaults to master and switches to layout when the data item is a
            // layout.
            if (item.IsLayout)
            {
                itemType = SelectItemType.LayoutThumbnail;
            }

            //コンテキストメニューを表示する
            this.ParentTreeView.OnExecuteContextMenu(itemType);

            //対処済みとする
            e.Handled = true;
        }

        /// <summary>
        /// アイテムが選択されたときの処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            //選択アイテムにアドーナを表示する
            this.ParentTreeView.UpdateAdorner();

            // The adorner is updated before TreeViewItem's own selection handling runs.
            base.OnSelected(e);
        }

        /// <summary>
        /// サイズが変更されたときに呼ばれる。
        /// </summary>
        /// <param name="sender" type="object">
        /// <para>
        /// 機能：送信元
        /// </para>
        /// <para>
        /// 備考：なし
        /// </para>
        /// </param>
        /// <param name="e" type="System.Windows.SizeChangedEventArgs">
        /// <para>
        /// 機能：イベント情報
        /// </para>
        /// <para>
        /// 備考：なし
        /// </para>
        /// </param>
        /// <since>11.0.0</since>
        private void HslThumbnailTreeViewItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //高さが変わったとき
            if (e.HeightChanged)
            {
                //アイテムがあれば
                HslThumbnailTreeViewItem treeViewItem = sender as HslThumbnailTreeViewItem;
                // Only height changes of master data items (IsLayout false) are acted on, and the
                // header's ActualHeight is read rather than the new size carried by e.
                if (treeViewItem != null)
                {
                    HslThumbnailTreeItem item = treeViewItem.DataContext as HslThumbnailTreeItem;

                    //プレビューならば
                    if ((item != null) && (!item.IsLayout))
                    {
                        //まずは[アニメ中、アニメ、保持]を表示状態にする
                        item.IsVisiblePreserve = true;
                        item.IsVisibleAnimation = true;

                        //現在の高さが50未満ならまだ圧縮中のため保持、アニメを非表示の状態にする
                        if (treeViewItem.Content.ActualHeight < 50.0)
                        {
                            // Below 50 px both flags are off. From 50 to under 70 with IsAnimation
                            // true, only preserve is hidden. Otherwise both stay on: 40 gives both
                            // off, 60 with IsAnimation gives animation only, and 80 gives both.
                            item.IsVisiblePreserve = false;
                            item.IsVisibleAnimation = false;
                        }
                            //現在の高さが70未満の場合かつ、アニメ可能状態の場合、保持は非表示
                        else if (treeViewItem.Content.ActualHeight < 70.0 && item.IsAnimation)
                        {
                            item.IsVisiblePreserve = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 子アイテムを取得する
        /// </summary>
        /// <param name="item"></param>
        public HslThumbnailTreeViewItem GetChildItem(HslThumbnailTreeItem item)
        {
            // ContainerFromItem returns null when no container has been generated for the item,
            // and OnMouseDown skips such children.
            return this.ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
        }

        /// <summary>
        /// 子アイテムを取得する
        /// </summary>
        /// <param name="index"></param>
        public HslThumbnailTreeViewItem GetChildItem(int index)
        {
            // index must lie between 0 and Items.Count - 1; the result is null if that item has no
            // generated container.
            return this.ItemContainerGenerator.ContainerFromItem(this.Items[index]) as HslThumbnailTreeViewItem;
        }

        /// <summary>
        /// マスター画面かどうかを取得する
        /// </summary>
        public bool IsMaster()
        {
            // Returns false when there is no DataContext, and otherwise true when the item is not
            // a layout.
            if (this.DataContext == null)
            {
                return false;
            }

            HslThumbnailTreeItem item = this.DataContext as HslThumbnailTreeItem;
            return !item.IsLayout;
        }

        /// <summary>
        /// 子要素の数を取得する
        /// </summary>
        public int GetChildCount()
        {
            // Counts the entries in Items, whether or not their containers have been generated.
            return this.Items.Count;
        }

        #region プライベートメソッド

        /// <summary>
        /// イベント登録
        /// </summary>
        private void RegisterEvent()
        {
            // These three handlers are removed again by UnregisterEvent during Dispose.
            this.Loaded += new RoutedEventHandler(this.HslThumbnailListBoxItem_Loaded);
            this.Unloaded += new RoutedEventHandler(this.HslThumbnailListBoxItem_Unloaded);
            this.SizeChanged += new SizeChangedEventHandler(this.HslThumbnailTreeViewItem_SizeChanged);
        }

        /// <summary>
        /// イベント登録解除
        /// </summary>
        private void UnregisterEvent()
        {
            // Removing with new delegate instances works because delegates compare equal when they
            // share the same target and method.
            this.SizeChanged -= new SizeChangedEventHandler(this.HslThumbnailTreeViewItem_SizeChanged);
            this.Loaded -= new RoutedEventHandler(this.HslThumbnailListBoxItem_Loaded);
            this.Unloaded -= new RoutedEventHandler(this.HslThumbnailListBoxItem_Unloaded);
        }

        /// <summary>
        /// アイテムの矩形を取得する
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private Rect GetItemRect(UIElement item)
        {
            // Maps the element's (0,0)-RenderSize box into this item's coordinates and returns its
            // axis-aligned bounds.
            Rect ret = new Rect();
            try
            {
                //座標を取得
                //X,Y 親オブジェクトから考えて、位置
                //witdh,height itemの矩形値の大きさ
                //rect item オブジェクトの大きさの矩形を取得
                GeneralTransform boardTransform = item.TransformToAncestor(this);
                ret = boardTransform.TransformBounds(new Rect(new Point(0, 0), item.RenderSize));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                // Any failure, for example an element that is not a descendant of this item, gives
                // a zero-size rect at the origin, which contains only the point (0,0).
                return new Rect();
            }
            return ret;
        }
        #endregion
    }
}
