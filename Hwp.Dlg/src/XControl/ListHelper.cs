#if !VSMACRO_STANDALONE

using AlbeNia;
using BriraTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using List = Talretec.Controls.Widgets.List;

namespace Hwp.XControl
{
    public class ListHelper : WidgetHelper
    {
        List m_List;

        public ListHelper(List list)
            : base(list)
        {
            m_List = list;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, ControlType.Combo);
            }
            else if (method == "ResetContent")
            {
                m_List.Clear();
            }
            else if (method == "GetCount")
            {
                result.SetInt(1, m_List.Count);
            }
            else if (method == "GetCurSel")
            {
                result.SetInt(1, m_List.SelectedIndex);
            }
            else if (method == "SetCurSel")
            {
                int index = 0;
                if (args.ItemExist(2))
                {
                    int temp = args.GetInt(1);
                    index = args.GetInt(2);
                }
                else
                {
                    index = args.GetInt(1);
                }
                m_List.SelectedIndex = index;
                result.SetInt(1, m_List.SelectedIndex);
            }
            else if (method == "GetCheck")
            {
                int index = args.GetInt(1);
                if (m_List.GetItemAt(index) is CheckableData)
                    result.SetInt(1, (m_List.GetItemAt(index) as CheckableData).IsChecked ? 1 : 0);
                else
                    result.SetInt(1, 0);
            }
            else if (method == "SetCheck")
            {
                int index = args.GetInt(1);
                if (index >= 0 && index < m_List.Count)
                {
                    int value = args.GetInt(2);
                    if (m_List.GetItemAt(index) is CheckableData)
                        (m_List.GetItemAt(index) as CheckableData).IsChecked = (value == 0 ? false : true);
                }
            }
            else if (method == "GetItemData")
            {
                int index = args.GetInt(1);
                if (index >= 0 && index < m_List.Count)
                {
                    result.SetInt(1, ((ItemData)m_List.GetItemAt(index)).m_Data);
                }
                else
                {
                    result.SetInt(1, -1);
                }
            }
            else if (method == "SetItemData")
            {
                int index = args.GetInt(1);
                if (index >= 0 && index < m_List.Count)
                {
                    ((ItemData)m_List.GetItemAt(index)).m_Data = args.GetInt(2);
                    result.SetInt(1, 1);
                }
                else
                {
                    result.SetInt(1, 0);
                }
            }
            else if (method == "AddString")
            {
                ItemData item = new ItemData(args.GetString(1));
                m_List.Add(item);
                result.SetInt(1, m_List.Count - 1);
            }
            else if (method == "GetText")
            {
                var index = args.GetInt(1);
                if (index >= 0 && index < m_List.Count)
                {
                    result.SetString(1, m_List.GetItemAt(index).Caption);
                }
                else
                {
                    result.SetString(1, "");
                }
            }
            else if (method == "DeleteString")
            {
                var index = args.GetInt(1);
                if (index >= 0 && index < m_List.Count)
                {
                    m_List.RemoveAt(index);
                    result.SetInt(1, 1);
                }
                else
                {
                    result.SetInt(1, 0);
                }
            }
            else if (method == "InsertString")
            {
                var index = args.GetInt(1);
                var text = args.GetString(2);
                if (index < 0 || index > m_List.Count)
                {
                    index = m_List.Count;
                }
                m_List.Insert(index, new ItemData(text));
                result.SetInt(1, 1);
            }
            else if (method == "InsertItem")
            {
                var index = args.GetInt(1);
                string text = args.ItemExist(2) ? args.GetString(2) : null;
                var data = args.GetInt(3);
                var imageIndex = args.GetInt(4);
                if (index < 0)
                {
                    index = m_List.Count;
                }
                ItemData item = null;
                if (imageIndex == Native.OWNER_DRAW_IMAGE)
                {
                    var listImpl = (this.m_List.GetNativeImpl() as Talretec.Controls.Native.ListImpl);
                    var savedSize = listImpl.ItemSize.HasValue ? listImpl.ItemSize.Value : new Size(90, 90);
                    var extdata = new TalretecParameterSet(1);
                    extdata.SetInt(1, index);
                    extdata.SetInt(2, (int)savedSize.Width);
                    extdata.SetInt(3, (int)savedSize.Height);
                    item = new OwnerDrawItemData(text, (int)savedSize.Width, (int)savedSize.Height, 0, m_List.Id, extdata, XControlImpl, m_List.Engine);
                }
                else
                {
                    item = new ItemData(text, GetImage(imageIndex));
                }
                item.m_Data = data;
                m_List.Insert(index, item);
                result.SetInt(1, 1);
            }
            else if (method == "SelectITSItem")
            {
                var index = args.GetInt(1);
                m_List.SelectedIndex = index;
            }
            else if (method == "FindStringExact")
            {
                var startIndex = args.GetInt(1);
                var text = args.GetString(2);
                result.SetInt(1, FindItem(startIndex, text, true));
            }
            else if (method == "FindString")
            {
                var startIndex = args.GetInt(1);
                var text = args.GetString(2).ToLower();
                result.SetInt(1, FindItem(startIndex, text, false));
            }
            else if (method == "SelectString")
            {
                if (Invoke("FindStringExact", ref args, ref result) && result.ItemExist(1))
                {
                    var foundIndex = result.GetInt(1);
                    if (foundIndex >= 0)
                    {
                        m_List.SelectedIndex = foundIndex;
                    }
                }
            }
            else if (method == "Enable")
            {
                var listImpl = (this.m_List.GetNativeImpl() as Talretec.Controls.Native.ListImpl);
                int index = args.GetInt(1);
                bool enabled = args.GetInt(2) == 1;

                if (index < 0 || index >= listImpl.Items.Count)
                    return true;

                var widgetItem = listImpl.Items.GetItemAt(index) as Talretec.Controls.Data;
                if (widgetItem != null && widgetItem.IsEnabled != enabled)
                {
                    widgetItem.IsEnabled = enabled;
                    return true;
                }
            }
            else if (method == "IsEnabled")
            {
                var listImpl = (this.m_List.GetNativeImpl() as Talretec.Controls.Native.ListImpl);
                int index = args.GetInt(1);
                bool enabled = args.GetInt(2) == 1;

                if (index < 0 || index >= listImpl.Items.Count)
                    return true;

                var widgetItem = listImpl.Items.GetItemAt(index) as Talretec.Controls.Data;
                if (widgetItem != null)
                {
                    result.SetInt(1, widgetItem.IsEnabled ? 1 : 0);
                    return true;
                }
            }
            else if (method == "SetNoListText")
            {
                var text = args.GetString(1);
                m_List.SetNoList(text);
            }
            else if (method == "GetItemCount")
            {
                var imageIndex = args.GetInt(1);
                result.SetInt(1, m_List.Count);
            }
            else if (method == "UpdateItem")
            {
                var listImpl = (this.m_List.GetNativeImpl() as Talretec.Controls.Native.ListImpl);
                int index = args.GetInt(1);
                if (index < 0 || index >= listImpl.Items.Count)
                    return true;
                var item = listImpl.Items.GetItemAt(index) as OwnerDrawItemData;
                if (item != null)
                    item.UpdateImage();
            }
            else if (method == "SortItems")
            {
                int cmpfunc = args.GetInt(1);
                if(cmpfunc == 33)
                    m_List.ItemsSource.Sort(new FontDataComparer());
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }

            return true;
        }

        protected int FindItem(int startIndex, string text, bool exact)
        {
            if(!exact)
                text = text.ToLower();

            for (int idx = Math.Max(startIndex, 0); idx < m_List.Count; ++idx)
            {
                if (exact)
                {
                    if ((m_List.GetItemAt(idx)).Caption == text)
                        return idx;
                }
                else
                {
                    string curString = (m_List.GetItemAt(idx)).Caption.ToLower();
                    if (curString == text || (curString.Length >= text.Length && curString.Substring(0, text.Length) == text))
                        return idx;
                }
            }
            return -1;
        }
    }

    class ListViewEventLock
    {
        ListView m_ListView;
        bool m_OldEventLock;

        public ListViewEventLock(ListView listView)
        {
            m_ListView = listView;
            m_OldEventLock = m_ListView.IsEventLock;
            m_ListView.IsEventLock = true;
        }

        public void Release()
        {
            m_ListView.IsEventLock = m_OldEventLock;
        }
    }
}
#endif
