/*
 * AbstractControlGroup keeps one AbstractControl wrapper per control id, creates it on the first
 * Get and registers that id with the event manager only then. ControlGroup adds direct, uncached
 * lookup of the dialog's view. ComboHelper, ListViewHelper and ListHelper hold the list operations
 * that AbstractControl dispatches to by widget type: inserting with index clamping, reading and
 * writing item captions, searching and deleting. ListViewHelper works on the native
 * implementation's DataTable and only ever uses column 0.
 */
namespace Hwp.Dlg
{
    using System;
    using System.Collections.Generic;
    using global::Hwp.XControl;

    /// <summary>
    /// 컨트롤 그룹
    /// </summary>
    public class AbstractControlGroup : DialogObject
    {
        public AbstractControlGroup(Dialog dialog, ControlEventManager eventManager)
            : base(dialog)
        {
            this.m_EventManager = eventManager;
        }

        /// <summary>
        /// Every cached wrapper is disposed whatever the disposing flag is; afterwards m_Controls
        /// is null, so Get and IsExist must not be called on a disposed group.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.m_Controls != null)
            {
                foreach (KeyValuePair<string, AbstractControl> pair in this.m_Controls)
                {
                    pair.Value.Dispose();
                }
            }

            this.m_Controls = null;
            this.m_EventManager = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// 컨트롤 그룹을 반환합니다.
        /// </summary>
        /// <param name="eventManager">이벤트 관리자입니다.</param>
        /// <returns>컨트롤 그룹의 핸들이 반환됩니다.</returns>
        public ControlGroup CreateNew(ControlEventManager eventManager)
        {
            // The new group has its own empty cache and uses the event manager passed in, not this
            // group's, so controls fetched through it are subscribed there.
            return new ControlGroup(this.Dialog, eventManager);
        }

        /// <summary>
        /// 컨트룰을 그룹에 Add, 존재하지 않은 경우는 컨트롤을 eventManger 통해 등록합니다.
        /// </summary>
        /// <param name="id">string, 대화상자의 컨트롤 ID값.</param>        
        /// <returns>AbstractControl, 컨트롤 그룹의 핸들이 반환됩니다.</returns>
        public AbstractControl Get(string id)
        {
            AbstractControl ctrl = null;
            // On a miss the wrapper is created and cached even if the dialog has no such control
            // (its IsValid is then false), so repeated Get calls for one id return the same
            // instance and subscribe the id only once; a null id makes the dictionary throw.
            if (!this.m_Controls.TryGetValue(id, out ctrl))
            {
                ctrl = new AbstractControl(this.Dialog, id);
                this.m_Controls.Add(id, ctrl);

                // 이벤트 매니저 등록
                this.m_EventManager.SubscribeEvent(id);
            }

            return ctrl;
        }

        /// <summary>
        /// 등록된 컨트롤 인지 확인 합니다.
        /// </summary>
        /// <param name="id">string, 대화상자의 컨트롤 ID값.</param>        
        /// <returns>등록되어 있으면 true가 반환됩니다.</returns>
        public bool IsExist(string id)
        {
            // True only for ids already requested through Get, not for every control the dialog
            // contains.
            return this.m_Controls.ContainsKey(id);
        }

        private ControlEventManager m_EventManager;
        private Dictionary<string, AbstractControl> m_Controls = new Dictionary<string, AbstractControl>();
    }

    public sealed class ControlGroup : AbstractControlGroup
    {
        public ControlGroup(Dialog dialog, ControlEventManager eventManager)
            : base(dialog, eventManager)
        {
        }

        public global::Talretec.Controls.Views.View GetControl(string id)
        {
            // Looks the view up on every call without caching or subscribing events; the direct
            // cast throws InvalidCastException if Find returns an object that is not a View.
            return (global::Talretec.Controls.Views.View)this.Dialog.Find(id, true);
        }
    }

    /// <summary>
    /// Combo 컨트롤의 리스트 처리를 돕는 클래스입니다.
    /// </summary>
    internal sealed class ComboHelper
    {
        public static int InsertItem(Talretec.Controls.Widgets.Combo combo, int index, Talretec.Controls.Data data)
        {
            // -1 appends; any other index is clamped into 0..Count, so with 3 items index 7
            // becomes 3 (append) and index -5 becomes 0 (front). The result is the count after
            // insertion, here 4.
            if (index == -1)
            {
                combo.Add(data);
            }
            else
            {
                index = Math.Max(index, 0);
                index = Math.Min(index, combo.Count);

                combo.Insert(index, data);
            }

            return combo.Count;
        }

        public static string GetItemText(Talretec.Controls.Widgets.Combo combo, int index)
        {
            string value = null;
            // An index outside 0..Count-1 returns null instead of throwing.
            if (index >= 0 && index < combo.Count)
            {
                value = combo.GetItemAt(index).Caption;
            }

            return value;
        }

        public static int FindItem(Talretec.Controls.Widgets.Combo combo, string text, bool exact = true)
        {
            int index = -1;
            // Both sides are lowered, so the match ignores case; a null text throws here. With
            // items "Apple" and "Ap" and text "ap", exact search returns 1 while prefix search
            // returns 0, because the first item that matches wins; no match returns -1.
            text = text.ToLower();
            for (int i = 0; i < combo.Count; ++i)
            {
                string str = combo.GetItemAt(i).Caption.ToLower();

                bool bSame = false;
                if (exact)
                {
                    // 입력한 모든 문자가 일치하는 경우
                    bSame = str == text;
                }
                else
                {
                    // 시작 문자가 일치하는 경우
                    bSame = str == text || (str.Length >= text.Length && str.Substring(0, text.Length) == text);
                }

                if (bSame)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }
    }

    /// <summary>
    /// ListView 컨트롤의 리스트 처리를 돕는 클래스입니다.
    /// </summary>
    internal sealed class ListViewHelper
    {
        public static string GetItemText(Talretec.Controls.Widgets.ListView listview, int index)
        {
            Talretec.Controls.Native.ListViewImpl impl = ((Talretec.Controls.Native.ListViewImpl)((Talretec.Controls.Views.View)listview).GetNativeImpl());
            int rowCount = listview.RowCount;
            // Without a header the list counts as having one column, so column 0 is always
            // readable.
            int colCount = (impl.Header != null ? impl.Header.Count : 1);

            int iRow = index; // 두번째 줄은 Combo 역할을 하므로 첫번째 줄을 사용합니다.
            int iCol = 0;
            if (iRow < rowCount && iCol < colCount)
            {
                return GetCaption(impl.DataTable, iRow, iCol);
            }

            return null;
        }

        public static bool SetItemText(Talretec.Controls.Widgets.ListView listview, int index, string text)
        {
            Talretec.Controls.Native.ListViewImpl impl = ((Talretec.Controls.Native.ListViewImpl)((Talretec.Controls.Views.View)listview).GetNativeImpl());
            int rowCount = listview.RowCount;
            int colCount = (impl.Header != null ? impl.Header.Count : 1);

            int iRow = index; // 두번째 줄은 Combo 역할을 하므로 첫번째 줄을 사용합니다.
            int iCol = 0;
            bool bReturn = false;
            if (iRow < rowCount && iCol < colCount)
            {
                SetItem(impl.DataTable, iRow, iCol, text);
                bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Rows go straight into the native DataTable: -1 or any index past the end becomes
        /// rowCount, so with 2 rows index 5 appends a row at position 2. Only column 0 is filled,
        /// and the return is listview.RowCount read after the insert, or 0 when the header reports
        /// no columns.
        /// </summary>
        public static int insertItem(Talretec.Controls.Widgets.ListView listview, int index, Talretec.Controls.Data data)
        {
            Talretec.Controls.Native.ListViewImpl impl = ((Talretec.Controls.Native.ListViewImpl)((Talretec.Controls.Views.View)listview).GetNativeImpl());
            int rowCount = listview.RowCount;
            int colCount = (impl.Header != null ? impl.Header.Count : 1);

            int iRow = index; // 두번째 줄은 Combo 역할을 하므로 첫번째 줄을 사용합니다.
            int iCol = 0;
            int iReturn = 0;
            string strCaption = data.Caption;
            Talretec.Controls.Image image = data.Image;

            if (iRow == -1)
            {
                iRow = rowCount;
            }

            if (iCol < colCount)
            {
                iRow = (iRow > rowCount ? rowCount : iRow);

                if (iCol > 0)
                {
                    if (iRow < rowCount)
                    {
                        SetItem(impl.DataTable, iRow, iCol, strCaption, image);
                    }
                }
                else
                {
                    // An empty table gets its first row through Add; otherwise InsertAt places the
                    // new row at the clamped position.
                    if (rowCount == 0)
                    {
                        impl.DataTable.Rows.Add(impl.DataTable.NewRow());
                    }
                    else
                    {
                        impl.DataTable.Rows.InsertAt(impl.DataTable.NewRow(), iRow);
                    }

                    SetItem(impl.DataTable, iRow, iCol, strCaption, image);
                }

                iReturn = listview.RowCount;
            }

            return iReturn;
        }

        /// <summary>
        /// Out-of-range indexes are ignored and give false; AbstractControl.RemoveAt discards this
        /// result.
        /// </summary>
        public static bool DeleteItem(Talretec.Controls.Widgets.ListView listview, int index)
        {
            if (index >= 0 && index < listview.RowCount)
            {
                listview.RemoveRow(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Data-typed columns get a new Data holding caption and image, string columns get the
        /// caption alone with the image dropped, and columns of any other type are left unchanged.
        /// </summary>
        private static void SetItem(System.Data.DataTable table, int row, int col, string caption, Talretec.Controls.Image image = null)
        {
            if (table.Columns[col].DataType == typeof(Talretec.Controls.Data))
            {
                table.Rows[row][col] = new Talretec.Controls.Data(caption, image);
            }
            else if (table.Columns[col].DataType == typeof(string))
            {
                table.Rows[row][col] = caption;
            }
        }

        /// <summary>
        /// Mirrors SetItem: the caption comes from a Data cell or a string cell, and other column
        /// types yield null.
        /// </summary>
        private static string GetCaption(System.Data.DataTable table, int row, int col)
        {
            if (table.Columns[col].DataType == typeof(Talretec.Controls.Data))
            {
                return (table.Rows[row][col] as Talretec.Controls.Data).Caption;
            }
            else if (table.Columns[col].DataType == typeof(string))
            {
                return table.Rows[row][col] as string;
            }

            return null;
        }
    }

    /// <summary>
    /// List 컨트롤의 리스트 처리를 돕는 클래스입니다.
    /// </summary>
    internal sealed class ListHelper
    {
        /// <summary>
        /// Same rule as ComboHelper.InsertItem: -1 appends, other indexes are clamped into
        /// 0..Count, and the new Count is returned.
        /// </summary>
        public static int InsertItem(Talretec.Controls.Widgets.List list, int index, Talretec.Controls.Data data)
        {
            if (index == -1)
            {
                list.Add(data);
            }
            else
            {
                index = Math.Max(index, 0);
                index = Math.Min(index, list.Count);

                list.Insert(index, data);
            }

            return list.Count;
        }
    }
}
