/*
 * Fills a document information dialog from its parameter set and writes the edited text fields
 * back on OK. Controls are looked up by the name "IDC_Item" plus the numeric item id, so the
 * ItemId values must match the control names in the dialog layout. Edits and labels show the set's
 * strings, and the statistics labels show its integers. The whole-document check stores its state
 * in Set, raises GetDocStatistics so the owner can refill the counts in Set, then redraws them, so
 * Set is the state shared with that handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Document information dialog: each shown item of the set has a control "IDC_Item" + item
    /// id. Text fields are edits written back on OK, read-only items and statistics are labels,
    /// and the IDC_WholeDocStatistics check asks the owner (GetDocStatistics) to recount.
    /// </summary>
    public abstract class DocInfoDlgBase : ParameterSetDlg
    {
        /// <summary>
        /// Item ids of the dialog set.
        /// </summary>
        public enum ItemId
        {
            Title = 2,
            FilePath = 4,
            Subject = 5,
            Application = 6,
            Keywords = 7,
            Category = 8,
            Author = 9,
            LastAuthor = 10,
            AuthorId = 11,
            Company = 12,
            Manager = 13,
            Comments = 14,
            Status = 15,
            Created = 16,
            Modified = 17,
            Template = 18,
            LastPrinted = 19,
            StatisticsFirst = 20,
            StatisticsLast = 35,
            WholeDocStatistics = 36,
            SelectedPage = 37
        }

        /// <summary>
        /// Items shown in Edit controls and written back to Set in OnOK; adding an id here makes
        /// the item editable.
        /// </summary>
        private static readonly ItemId[] editItems =
        {
            ItemId.Title, ItemId.Subject, ItemId.Keywords, ItemId.Category, ItemId.Author, ItemId.LastAuthor,
            ItemId.AuthorId, ItemId.Company, ItemId.Manager, ItemId.Comments, ItemId.Status, ItemId.Template
        };

        /// <summary>
        /// Items shown only as label captions; they are never written back.
        /// </summary>
        private static readonly ItemId[] labelItems =
        {
            ItemId.FilePath, ItemId.Application, ItemId.Created, ItemId.Modified, ItemId.LastPrinted
        };

        /// <summary>
        /// Kept so Dispose can detach the handler that OnInitDialog attaches.
        /// </summary>
        private Check wholeDocCheck;
        private bool disposed;

        protected DocInfoDlgBase(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        /// <summary>
        /// Raised when the whole-document statistics check changes; the handler puts the new
        /// counts into Set and the dialog shows them.
        /// </summary>
        public event RoutedEventHandler GetDocStatistics;

        public static string GetControlId(ItemId item)
        {
            return GetControlId((int)item);
        }

        /// <summary>
        /// For example, ItemId.Subject (5) gives "IDC_Item5".
        /// </summary>
        private static string GetControlId(int item)
        {
            return "IDC_Item" + item;
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose returns here, so the base is disposed only once.
            if (disposed)
            {
                return;
            }
            if (disposing && wholeDocCheck != null)
            {
                wholeDocCheck.Commanding -= new EventHandler(WholeDocCheck_Commanding);
                wholeDocCheck = null;
            }
            // Clearing the event drops its handlers, so the dialog no longer references its owner.
            GetDocStatistics = null;
            disposed = true;
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The null check stops a repeated OnInitDialog from attaching the handler twice.
            if (wholeDocCheck == null)
            {
                wholeDocCheck = Find("IDC_WholeDocStatistics", true) as Check;
                if (wholeDocCheck != null)
                {
                    wholeDocCheck.Commanding += new EventHandler(WholeDocCheck_Commanding);
                }
            }
            foreach (ItemId item in editItems)
            {
                Edit edit = Find(GetControlId(item), true) as Edit;
                if (edit != null)
                {
                    edit.Text = GetString((int)item);
                }
            }
            foreach (ItemId item in labelItems)
            {
                Label label = Find(GetControlId(item), true) as Label;
                if (label != null)
                {
                    label.Caption = GetString((int)item);
                }
            }
            // The check is set only when the set holds the item; otherwise it keeps the state from
            // the layout.
            if (wholeDocCheck != null && Set != null && Set.ItemExist((int)ItemId.WholeDocStatistics))
            {
                wholeDocCheck.IsChecked = Set.GetUInt((int)ItemId.WholeDocStatistics) != 0;
            }
            UpdateStatistics();
        }

        protected override void OnOK()
        {
            if (Set != null)
            {
                foreach (ItemId item in editItems)
                {
                    Edit edit = Find(GetControlId(item), true) as Edit;
                    if (edit != null)
                    {
                        Set.SetString((int)item, edit.Text ?? string.Empty);
                    }
                }
                if (wholeDocCheck != null)
                {
                    // Stored as 1 or 0 with type PIT_UI1; an indeterminate (null) IsChecked counts
                    // as 0.
                    Set.SetUInt((int)ItemId.WholeDocStatistics, Def.PIT_UI1, wholeDocCheck.IsChecked == true ? 1 : 0);
                }
            }
            base.OnOK();
        }

        /// <summary>
        /// Shows the counts of the set in the statistics labels.
        /// </summary>
        protected void UpdateStatistics()
        {
            // Walks ids 20 through 35 inclusive, which is 16 labels. A missing label is skipped,
            // and a missing item shows an empty caption.
            for (int item = (int)ItemId.StatisticsFirst; item <= (int)ItemId.StatisticsLast; item++)
            {
                Label label = Find(GetControlId(item), true) as Label;
                if (label == null)
                {
                    continue;
                }
                label.Caption = Set != null && Set.ItemExist(item) ? Set.GetInt(item).ToString() : string.Empty;
            }
        }

        private string GetString(int item)
        {
            // Returns an empty string for a missing set, a missing item or a null value, so
            // controls never receive null.
            if (Set == null || !Set.ItemExist(item))
            {
                return string.Empty;
            }
            return Set.GetString(item) ?? string.Empty;
        }

        private void WholeDocCheck_Commanding(object sender, EventArgs e)
        {
            if (Set != null)
            {
                // The new choice is written before the event is raised, so the handler recounts
                // with it. UpdateStatistics then shows whatever counts the handler put into Set.
                Set.SetUInt((int)ItemId.WholeDocStatistics, Def.PIT_UI1, wholeDocCheck.IsChecked == true ? 1 : 0);
            }
            if (GetDocStatistics != null)
            {
                GetDocStatistics(this, new RoutedEventArgs());
            }
            UpdateStatistics();
        }
    }
}
