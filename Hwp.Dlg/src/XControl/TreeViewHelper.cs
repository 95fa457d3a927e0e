/*
 * Adapts several views and controls to a string-named command interface. Each Invoke override
 * handles its own method names and forwards the rest through base.Invoke, so a command climbs from
 * the control-specific helper to WidgetHelper and then ViewHelper. ViewHelper handles focus,
 * enabling and showing, and returns false for any name still unhandled. Arguments and answers
 * travel in numbered slots of TalretecParameterSet. ViewHelper also carries XControlImpl,
 * DataSource and a Properties bag, which subclasses use for callbacks into the dialog, for image
 * lookup and for per-control state. XTreeViewHelper maps tree operations onto integer item ids,
 * with reserved negative ids for the root and for the first and last insert positions.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
    /// <summary>
    /// Answers only the control-type query, with the fixed code 10, and leaves every other command
    /// to WidgetHelper.
    /// </summary>
    public class TreeViewHelper : WidgetHelper
    {
        #region Field

        private Talretec.Controls.Widgets.TreeView m_TreeView;

        #endregion

        #region Constructors

        public TreeViewHelper(Talretec.Controls.Widgets.TreeView treeView) : base(treeView)
        {
            m_TreeView = treeView;
        }

        #endregion

        #region Implementation

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
                result.SetInt(1, 4, 10);
            else
                return base.Invoke(method, ref args, ref result);
            return true;
        }

        #endregion
    }
    /// <summary>
    /// Holds per-control state reached through ViewHelper.Properties. XCanvasHelper keeps its third
    /// check state in IsDontcare. Data1 to Data3 are untyped slots with no use here.
    /// </summary>
    public class Properties
    {
        #region Field

        public bool IsDontcare = false;
        public object Data1 = null;
        public object Data2 = null;
        public object Data3 = null;
        /// <summary>
        /// Lookups for a missing key return 0, so a stored 0 cannot be told apart from an absent
        /// entry.
        /// </summary>
        private Dictionary<int, int> ItemDatas = new Dictionary<int, int>();
        private Dictionary<object, int> ObjectDatas = new Dictionary<object, int>();

        #endregion

        #region Methods

        /// <summary>
        /// The old entry is removed first because Dictionary.Add throws on an existing key. Calling
        /// this twice for one index keeps only the last value.
        /// </summary>
        public void SetItemData(int index, int data)
        {
            if (ItemDatas.ContainsKey(index))
                ItemDatas.Remove(index);
            ItemDatas.Add(index, data);
        }

        public int GetItemData(int index)
        {
            int data;
            if (ItemDatas.TryGetValue(index, out data))
                return data;
            return 0;
        }

        /// <summary>
        /// Works like SetItemData but with object keys, which use the key's own equality. A null
        /// key makes the Dictionary throw ArgumentNullException.
        /// </summary>
        public void SetObjectData(object key, int data)
        {
            if (ObjectDatas.ContainsKey(key))
                ObjectDatas.Remove(key);
            ObjectDatas.Add(key, data);
        }

        public int GetObjectData(object key)
        {
            int data;
            if (ObjectDatas.TryGetValue(key, out data))
                return data;
            return 0;
        }

        #endregion
    }
    /// <summary>
    /// Root of the helper chain for any view. Unknown names return false, which tells the caller
    /// nothing handled the command.
    /// </summary>
    public class ViewHelper : InvokeHelper
    {
        #region Constructors

        public ViewHelper(Talretec.Controls.Views.View view)
        {
            m_View = view;

            // Target에서 GetWindowRect로 사이즈를 확인함으로
            // 일단 false로 조치함.
            VisibilityCollapse = false;
        }

        #endregion

        #region Field

        private Talretec.Controls.Views.View m_View;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "SetFocus")
                m_View.Focus();
            else if (method == "EnableWindow")
                m_View.IsEnabled = args.GetInt(1) == 1;
            else if (method == "ShowWindow")
            {
                // A value of 1 shows the view. Any other value hides it, as Collapse or Hide
                // depending on VisibilityCollapse.
                if (args.GetInt(1) == 1)
                    m_View.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                else
                    m_View.Visibility = VisibilityCollapse
                        ? Talretec.Foundation.Interface.AttrType.Visibility.Collapse
                        : Talretec.Foundation.Interface.AttrType.Visibility.Hide;
            }
            else if (method == "IsWindowEnabled")
                result.SetInt(1, 4, m_View.IsEnabled ? 1 : 0);
            else if (method == "IsWindowVisible")
                result.SetInt(1, 4, m_View.Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show ? 1 : 0);
            else if (method == "IsFocused")
                result.SetInt(1, 4, 0);
            else if (method == "UpdateWindow")
            {
            }
            else
                return false;

            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Used by PushEventLock, PopEventLock and XButtonHelper's bitmap callback. It must be set
        /// before any of these run.
        /// </summary>
        public global::XControl.XControlDialogImpl XControlImpl
        {
            protected get;
            set;
        }

        /// <summary>
        /// Decides whether ShowWindow with a value other than 1 uses Collapse or Hide.
        /// </summary>
        public bool VisibilityCollapse
        {
            protected get;
            set;
        }

        public Talretec.Controls.DataSource DataSource
        {
            protected get;
            set;
        }

        public Properties Properties
        {
            protected get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both event-lock calls pass straight through to the dialog implementation held in
        /// XControlImpl.
        /// </summary>
        public virtual void PushEventLock(bool eventLock)
        {
            XControlImpl.PushEventLock(eventLock);
        }

        public virtual void PopEventLock()
        {
            XControlImpl.PopEventLock();
        }

        /// <summary>
        /// First tries the image of the DataSource entry at index, when index is below Count. If
        /// there is no such entry or it has no image, it falls back to DataSource.GetImage. A
        /// negative index or a missing DataSource returns null.
        /// </summary>
        protected Talretec.Controls.Image GetImage(int index)
        {
            if (index < 0 || DataSource == null)
                return null;

            Talretec.Controls.Image image = null;
            if (index < DataSource.Count)
                image = DataSource.GetAt(index).Image;

            if (image == null)
                image = DataSource.GetImage(index);

            return image;
        }

        #endregion
    }
    /// <summary>
    /// Adds widget-level commands (redraw, client rectangle, description) between the control
    /// helpers and ViewHelper.
    /// </summary>
    public class WidgetHelper : ViewHelper
    {
        #region Constructors

        public WidgetHelper(Talretec.Controls.Widgets.Widget widget) : base(widget)
        {
            m_Widget = widget;
        }

        #endregion

        #region Field

        private Talretec.Controls.Widgets.Widget m_Widget;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            // Both redraw commands only write 0 into result and change no widget state.
            if (method == "SetRedraw")
                result.SetInt(1, 4, 0);
            else if (method == "GetRedraw")
                result.SetInt(1, 4, 0);
            else if (method == "GetClientRect")
            {
                // Slot 1 is set to 1, slots 2 and 3 hold a zero origin, and slots 4 and 5 hold the
                // width and height in pixels.
                result.SetInt(1, 4, 1);
                result.SetInt(2, 4, 0);
                result.SetInt(3, 4, 0);

                // The DIP size is converted to device pixels, and the int cast drops fractions.
                // For example, 100.7 becomes 100.
                System.Windows.Point size = Talretec.Controls.CoordinateUtil.DipPointToPixelPoint(
                    new System.Windows.Point(m_Widget.ActualWidth, m_Widget.ActualHeight));
                result.SetInt(4, 4, (int)size.X);
                result.SetInt(5, 4, (int)size.Y);
            }
            else if (method == "SetDescription")
                m_Widget.Desc = args.GetString(1);
            else
                return base.Invoke(method, ref args, ref result);

            return true;
        }

        #endregion
    }
    /// <summary>
    /// Adds only SetEndStyle to the combo commands and forwards everything else to ComboHelper.
    /// </summary>
    public class XArrowSizeComboHelper : ComboHelper
    {
        #region Constructors

        public XArrowSizeComboHelper(XArrowSizeCombo combo) : base(combo)
        {
            m_Combo = combo;
        }

        #endregion

        #region Field

        private XArrowSizeCombo m_Combo;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "SetEndStyle")
                m_Combo.SetEndStyle();
            else
                return base.Invoke(method, ref args, ref result);
            return true;
        }

        #endregion
    }
    /// <summary>
    /// On UpdateWindow or Invalidate, asks the host dialog to render the button's content into a
    /// bitmap of the button's pixel size and installs it as the button image.
    /// </summary>
    public class XButtonHelper : ButtonHelper
    {
        #region Constructors

        public XButtonHelper(XButton button) : base(button)
        {
            m_Button = button;
        }

        #endregion

        #region Field

        private XButton m_Button;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UpdateWindow" || method == "Invalidate")
            {
                // A button with zero width or height, for example before layout, gets no new
                // bitmap but still reports 1 below.
                if (m_Button.ActualWidth != 0 && m_Button.ActualHeight != 0)
                {
                    TalretecParameterSet _args = new TalretecParameterSet(1);
                    TalretecParameterSet _result = new TalretecParameterSet(2);

                    System.Windows.Point size = Talretec.Controls.CoordinateUtil.DipPointToPixelPoint(
                        new System.Windows.Point(m_Button.ActualWidth, m_Button.ActualHeight));

                    _args.SetInt(1, 5, (int)size.X);
                    _args.SetInt(2, 5, (int)size.Y);

                    // The dialog is called back through XControlImpl with the button's id. If the
                    // call returns false, the image is left unchanged.
                    if (XControlImpl.Invoke(m_Button.Id, "CreateContentBitmap", _args, _result))
                    {
                        // The bitmap handle comes back in int slot 1. Zero means no bitmap was
                        // made, and the image is then kept.
                        System.IntPtr hBitmap = (System.IntPtr)_result.GetInt(1);
                        if (hBitmap != System.IntPtr.Zero)
                            m_Button.Image = new Talretec.Controls.Image(m_Button.Engine, 
                                Utility.CreateBitmapSourceFromHBitmap(hBitmap));
                    }
                    // Both temporary parameter sets are disposed whether the callback succeeded or
                    // not.
                    _args.Dispose();
                    _args = null;
                    _result.Dispose();
                    _result = null;

                }

                // Guards against a null result, which this branch allows.
                if (result != null)
                    result.SetInt(1, 4, 1);
            }
            else
                return base.Invoke(method, ref args, ref result);
            return true;
        }

        #endregion
    }
    /// <summary>
    /// Lets a canvas act either as a button or as its own control type. It supports a three-state
    /// check, a tooltip used as window text, redraw and animation.
    /// </summary>
    public class XCanvasHelper : OwnerDrawWidgetHelper
    {
        #region Constructors

        public XCanvasHelper(XCanvas canvas) : base(canvas)
        {
            m_Canvas = canvas;
        }

        #endregion

        #region Field

        private XCanvas m_Canvas;

        #endregion

        #region Implementation

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            // Reports code 2 when the canvas is LikeButton, otherwise 13.
            if (method == "GetControlType")
                result.SetInt(1, 4, m_Canvas.LikeButton ? 2 : 13);
            else if (method == "SetCheck")
            {
                // State 2 is stored as IsDontcare and shown as unchecked on the canvas. Every
                // other state clears the flag, and only 1 checks the canvas. Properties must be
                // assigned before this runs.
                int checkState = args.GetInt(1);
                Properties.IsDontcare = checkState == 2;
                if (checkState == 2)
                    checkState = 0;
                m_Canvas.IsChecked = checkState == 1;
            }
            else if (method == "GetCheck")
            {
                // While IsDontcare is set, GetCheck reports 2 whatever IsChecked is.
                if (Properties.IsDontcare)
                    result.SetInt(1, 4, 2);
                else
                    result.SetInt(1, 4, m_Canvas.IsChecked ? 1 : 0);
            }
            else if (method == "SetWindowText")
            {
                string text = args.GetString(1);
                // The text is stored with its mnemonic removed, so GetWindowText returns that
                // stripped form, not the original string.
                m_Canvas.ToolTip = Utility.GetTextWithoutMnemonic(text);
            }
            else if (method == "GetWindowText")
                result.SetString(1, m_Canvas.ToolTip);
            else if (method == "UpdateWindow" || method == "Invalidate")
            {
                m_Canvas.UpdateSource();

                if (result != null)
                    result.SetInt(1, 4, 1);
            }
            else if (method == "PlayAnimation")
            {
                int nPageIndex = args.GetInt(1);
                int nCycleCount = args.GetInt(2);
                int nFrameTime = args.GetInt(3);
                // Page, cycle count and frame time come from slots 1 to 3, and the last argument
                // is fixed at 1.
                m_Canvas.PlayAnimation(nPageIndex, nCycleCount, nFrameTime, 1);
            }
            else
                return base.Invoke(method, ref args, ref result);

            return true;
        }

        #endregion
    }
    /// <summary>
    /// Adds group-button selection made of two parts: an index and an option index.
    /// </summary>
    public class XGroupButtonHelper : ButtonHelper
    {
        #region Constructors

        public XGroupButtonHelper(XGroupButton button) : base(button)
        {
            m_Button = button;
        }

        #endregion

        #region Field

        private XGroupButton m_Button;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
                result.SetInt(1, 4, 2);
            else if (method == "SetCurSel")
            {
                int index = args.GetInt(1);
                int optionIndex = args.GetInt(2);
                m_Button.SetCurSel(index, optionIndex);
            }
            else if (method == "GetCurSel")
            {
                int visualIndex;
                int optionIndex;
                bool succeeded = m_Button.GetCurSel(out visualIndex, out optionIndex);
                // Slot 1 holds 1 or 0 for success, and slots 2 and 3 hold the two indexes exactly
                // as GetCurSel returned them, even on failure.
                result.SetInt(1, 5, succeeded ? 1 : 0);
                result.SetInt(2, 5, visualIndex);
                result.SetInt(3, 5, optionIndex);
            }
            else
                return base.Invoke(method, ref args, ref result);

            return true;
        }

        #endregion
    }
    /// <summary>
    /// Adds line-style initialization and style get/set, each passing straight through to the
    /// combo.
    /// </summary>
    public class XLineStyleComboHelper : ComboHelper
    {
        #region Constructors

        public XLineStyleComboHelper(XLineStyleCombo combo) : base(combo)
        {
            m_Combo = combo;
        }

        #endregion

        #region Field

        private XLineStyleCombo m_Combo;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "InitializeData")
            {
                int mode = args.GetInt(1);
                // The flag is inverted: a second argument of 0 means sync is true, and any other
                // value means false.
                bool sync = args.GetInt(2) == 0;
                m_Combo.InitializeData(mode, sync);
            }
            else if (method == "SetCurStyle")
            {
                int style = args.GetInt(1);
                int _result = m_Combo.SetCurStyle(style);
                result.SetInt(1, 5, _result);
            }
            else if (method == "GetCurStyle")
            {
                int _result = m_Combo.GetCurStyle();
                result.SetInt(1, 5, _result);
            }
            else
                return base.Invoke(method, ref args, ref result);
            return true;
        }

        #endregion
    }
    /// <summary>
    /// Adds printer-list commands that pass through to the list, plus selecting a printer by name.
    /// </summary>
    public class XPrinterListHelper : ListHelper
    {
        #region Constructors

        public XPrinterListHelper(XPrinterList list) : base(list)
        {
            m_List = list;
        }

        #endregion

        #region Field

        private XPrinterList m_List;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetPrinterStatusMessage")
            {
                int nPrinterStatus = args.GetInt(1);
                result.SetString(1, m_List.GetPrinterStatusMessage(nPrinterStatus));
            }
            else if (method == "GetNativePrinterName")
            {
                result.SetString(1, m_List.GetNativePrinterName());
            }
            else if (method == "SetPrinterFromName")
            {
                string strPrinterName = args.GetString(1);
                // A negative result from FindItem means the name was not found. The selection is
                // then left alone and slot 1 reports 0.
                int nCurSel = FindItem(0, strPrinterName, true);
                if (nCurSel >= 0)
                {
                    // After selecting, the native ListBox scrolls the new selection into view.
                    m_List.SelectedIndex = nCurSel;
                    ((System.Windows.Controls.ListBox)(m_List.GetNativeImpl() as Talretec.Controls.Native.ListImpl)).ScrollIntoView(m_List.SelectedItem);
                }
                result.SetInt(1, 5, nCurSel >= 0 ? 1 : 0);
            }
            else if (method == "GetPrinterType")
            {
                int nIndex = args.GetInt(1);
                result.SetInt(1, 5, m_List.GetPrinterType(nIndex));
            }
            else if (method == "InsertPrinterToTail")
            {
                int iType = args.GetInt(1);
                string sName = args.GetString(2);

                m_List.InsertPrinterToTail(sName, iType);
                result.SetInt(1, 5, 1);
            }
            else if (method == "SetDMDefaultSource")
            {
                int iPaperSize = args.GetInt(1);
                int iPaperType = args.GetInt(2);
                int iPrinterSource = args.GetInt(3);

                m_List.SetDMDefaultSource(iPaperSize, iPaperType, iPrinterSource);
            }
            else if (method == "GetDefaultSourceParameter")
            {
                int iFormType = args.GetInt(1);
                int iPrinterStateIndex = args.GetInt(2);
                // Both values start at -1, so -1 is returned if the list does not set them.
                int iPaperSizeParam = -1;
                int iPaperTypeParam = -1;

                // Any nonzero form type is passed as true.
                m_List.GetDefaultSourceParameter(ref iPaperSizeParam, ref iPaperTypeParam, iFormType != 0, iPrinterStateIndex);

                result.SetInt(1, 5, iPaperSizeParam);
                result.SetInt(2, 5, iPaperTypeParam);
            }
            else if (method == "IsHaveVirtualPrinter")
            {
                int nIndex = args.GetInt(1);

                result.SetInt(1, 5, m_List.IsHaveVirtualPrinter(nIndex) ? 1 : 0);
            }
            else
                return base.Invoke(method, ref args, ref result);

            return true;
        }

        #endregion
    }
    /// <summary>
    /// Handles no names of its own, and every command goes to ListViewHelper.
    /// </summary>
    public class XStyleListViewHelper : ListViewHelper
    {
        #region Constructors

        public XStyleListViewHelper(XStyleListView listView) : base(listView)
        {
            m_ListView = listView;
        }

        #endregion

        #region Field

        private XStyleListView m_ListView;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            return base.Invoke(method, ref args, ref result);
        }

        #endregion
    }
    /// <summary>
    /// Maps tree commands onto XTreeView items found by integer id. The three static ids are
    /// reserved values for the root parent and for the first and last insert positions.
    /// </summary>
    public class XTreeViewHelper : TreeViewHelper
    {
        #region Constructors

        public XTreeViewHelper(XTreeView treeView) : base(treeView)
        {
            m_TreeView = treeView;
        }

        #endregion

        #region Field

        private XTreeView m_TreeView;
        private static int RootID = -1;
        private static int FirstID = -2;
        private static int LastID = -3;

        #endregion

        #region Overridings

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if(method == "InsertItem")
            {
                TreeViewImpl impl = m_TreeView.GetNativeImpl() as TreeViewImpl;
                System.Windows.Controls.ItemCollection parentItems = null;

                int nParentID = args.GetInt(104);          // IT 부모 ID
                int nPrevSiblingID = args.GetInt(105);     // IT 앞에 오는 형제 ID
                string sText = args.GetString(101);      // IT Item text
                // An absent image slot becomes -1, which skips that image below.
                int nImageIndex = args.ItemExist(102) ? args.GetInt(102) : -1;  // Image 리소스 index가 있다면 이미지를 붙임
                int nSelectedImageIndex = args.ItemExist(103) ? args.GetInt(103) : -1;

                // 자식들
                if (nParentID == RootID)
                    parentItems = impl.Items;           // 0 부모가 없으면 root 노드다.
                else
                {
                    // An unknown parent id inserts nothing and answers 0, as SetItemText does.
                    var parent = m_TreeView.FindItem(nParentID);
                    if (parent == null)
                    {
                        result.SetInt(1, 4, 0);
                        return true;
                    }
                    parentItems = parent.Items;
                }

                // Position 0 is the default. It covers FirstID and a previous-sibling id that
                // FindItem cannot find.
                int nItemIndex = 0;

                // -3 이면 마지막
                if (nPrevSiblingID != FirstID)
                {
                    if (nPrevSiblingID == LastID)
                        nItemIndex = parentItems.Count;
                    else
                    {
                        var item = m_TreeView.FindItem(nPrevSiblingID);
                        if (item != null)
                            nItemIndex = parentItems.IndexOf(item) + 1;
                    }
                }

                var xitem = m_TreeView.CreateTreeItem();

                // An image is used only when its index falls inside the DataSource range.
                if (nImageIndex >= 0 && m_TreeView.DataSource != null && nImageIndex < m_TreeView.DataSource.Count)
                    xitem.Image = m_TreeView.DataSource.GetAt(nImageIndex).Image;

                if (nSelectedImageIndex >= 0 && m_TreeView.DataSource != null && nSelectedImageIndex < m_TreeView.DataSource.Count)
                    xitem.SelectedImage = m_TreeView.DataSource.GetAt(nSelectedImageIndex).Image;

                // The item is switched to the Image style when either image is present.
                if (xitem.Image != null || xitem.SelectedImage != null)
                    xitem.TreeViewItemStyle = Talretec.Controls.Widgets.TreeViewItemStyle.Image;

                xitem.Caption = sText;
                parentItems.Insert(nItemIndex, xitem);

                // The new item's id is the answer, and callers pass it back in later commands.
                result.SetInt(1, 4, xitem.Id);
            }
            else if (method == "DeleteAllItems")
            {
                TreeViewImpl impl = m_TreeView.GetNativeImpl() as TreeViewImpl;
                if (impl.Items != null && impl.Items.Count > 0)
                {
                    // The first top-level item is disposed before the collection is cleared.
                    // OnItemsChanged then tells the native tree about the change.
                    XTreeViewItem root = (XTreeViewItem)impl.Items.GetItemAt(0);
                    root?.Dispose();
                }
                impl.Items.Clear();
                impl.OnItemsChanged();
            }
            else if(method == "ExpandAllChild")
            {
                TreeViewImpl impl = m_TreeView.GetNativeImpl() as TreeViewImpl;
                // With no argument the id is RootID. Only a positive id targets one item; 0 or a
                // negative id expands the whole tree.
                int parentID = (args != null && args.ItemExist(1)) ? args.GetInt(1) : RootID;

                if (parentID > 0)
                {
                    var item = m_TreeView.FindItem(parentID);
                    if (item != null)
                    {
                        item.IsExpanded = true;
                        ExpandItem(item.Items);
                    }
                }
                else
                {
                    // Every item at every depth is expanded.
                    ExpandItem(impl.Items);
                }
            }
            else if (method == "Expand")
            {
                TreeViewImpl impl = m_TreeView.GetNativeImpl() as TreeViewImpl;
                int parentID = (args != null && args.ItemExist(1)) ? args.GetInt(1) : RootID;

                if(parentID > 0)
                {
                    var item = m_TreeView.FindItem(parentID);
                    if (item != null)
                        item.IsExpanded = true;
                }
                else
                {
                    // Without an item id, only the top-level items are expanded, because childs is
                    // false.
                    ExpandItem(impl.Items, false);
                }
            }
            else if (method == "SetTopItem")
            {
                // Not implemented
            }
            else if (method == "GetItemText")
            {
                // In the lookup commands below, an id that is not found leaves result unwritten.
                m_TreeView.GetNativeImpl();
                // item 텍스트 조회
                int nItemID = args.GetInt(1);
                
                var item = m_TreeView.FindItem(nItemID);
                if(item != null)
                    result.SetString(1, item.Caption);
                
            }
            else if (method == "GetParentItem")
            {
                // item 부모 조회
                m_TreeView.GetNativeImpl();
                int nItemID = args.GetInt(1);
                // Called with true, the item found here is reported as the parent. ExactExpandItem
                // uses the same call to climb the tree.
                var item = m_TreeView.FindItem(nItemID, true);
                if(item != null)
                    result.SetInt(1, 4, item.Id);
            }
            else if (method == "GetRootItem")
            {
                // root 항목 조회
                m_TreeView.GetNativeImpl();
                var item = m_TreeView.GetXRootItem();
                if (item != null)
                    result.SetInt(1, 4, item.Id);
            }
            else if (method == "GetChildItem")
            {
                // 자식 항목 조회
                m_TreeView.GetNativeImpl();
                int nItemID = args.GetInt(1);

                var item = m_TreeView.FindChildItem(nItemID);
                if (item != null)
                    result.SetInt(1, 4, item.Id);
            }
            else if (method == "GetPrevSiblingItem")
            {
                // 이전 형제 항목 조회
                m_TreeView.GetNativeImpl();
                int nItemID = args.GetInt(1);

                var item = m_TreeView.FindPrevItem(nItemID);
                if (item != null)
                    result.SetInt(1, 4, item.Id);
            }
            else if (method == "GetNextSiblingItem")
            {
                // 다음 형제 항목 조회
                m_TreeView.GetNativeImpl();
                int nItemID = args.GetInt(1);

                var item = m_TreeView.FindNextItem(nItemID);
                if (item != null)
                    result.SetInt(1, 4, item.Id);
            }
            else if (method == "GetSelectedItem")
            {
                // 선택된 항목 조회
                TreeViewImpl impl = m_TreeView.GetNativeImpl() as TreeViewImpl;
                // A selection that is not an XTreeViewItem is not reported.
                var item = impl.SelectedItem as XTreeViewItem;
                if (item != null)
                    result.SetInt(1, 4, item.Id);
            }
            else if (method == "SelectItem")
            {
                // Item 선택
                m_TreeView.GetNativeImpl();
                int nItemID = args.GetInt(1);
                var item = m_TreeView.FindItem(nItemID);
                if(item != null)
                {
                    // The item is selected first, then expanded along with its ancestors so it can
                    // be reached, then scrolled into view.
                    item.IsSelected = true;
                    ExactExpandItem(item);
                    m_TreeView.ScrollToSelectedItem();
                }
                    
            }
            else if (method == "DeleteItem")
            {
                // Item 삭제
                int nItemID = args.GetInt(1);

                XTreeViewItem item = m_TreeView.FindItem(nItemID);
                if(item != null)
                {
                    m_TreeView.DeleteItem(item);
                    // Slot 1 reports 1 when an item was deleted and 0 when the id was unknown.
                    result.SetInt(1, 4, 1);
                }
                else
                    result.SetInt(1, 4, 0);
            }
            else if (method == "SetItemText")
            {
                // 텍스트 설정
                int nItemID = args.GetInt(1);
                string sText = args.GetString(2);

                var item = m_TreeView.FindItem(nItemID);
                if(item != null)
                {
                    item.Caption = sText;
                    // On success slot 1 gets the item's id. An unknown id gives 0.
                    result.SetInt(1, 4, item.Id);
                }
                else
                    result.SetInt(1, 4, 0);
            }
            else if (method == "SetItemState")
            {
                // Item 상태 플래그 설정
                int nItemID = args.GetInt(1);
                int nMask = args.GetInt(2);     // Set할 항목 (OR 매칭)
                int nData = args.GetInt(2);     // Set값

                m_TreeView.GetNativeImpl();
                // Only selection is applied, whatever the mask and data are; an unknown id is ignored.
                var item = m_TreeView.FindItem(nItemID);
                if (item != null)
                    item.IsSelected = true;
            }
            else
                return base.Invoke(method, ref args, ref result);
            return true;
        }

        /// <summary>
        /// Sets IsExpanded on each item and, when childs is true, recurses into its children. With
        /// childs false, only the given level changes. Every element is cast to XTreeViewItem.
        /// </summary>
        private void ExpandItem(System.Windows.Controls.ItemCollection items, bool childs = true)
        {
            foreach (var item in items)
            {
                var xitem = item as XTreeViewItem;

                xitem.IsExpanded = true;
                if (childs)
                    ExpandItem(xitem.Items, childs);
            }
        }

        /// <summary>
        /// Expands the item, then fetches its parent with FindItem(id, true) and repeats until that
        /// returns null. Example: selecting C in A &gt; B &gt; C expands C, then B, then A.
        /// </summary>
        private void ExactExpandItem(XTreeViewItem item)
        {
            if (item == null)
                return;
            item.IsExpanded = true;

            ExactExpandItem(m_TreeView.FindItem(item.Id, true));
        }

        #endregion
    }
}
