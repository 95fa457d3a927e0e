/*
 * Carries the state of a sheet tab drag: the source document proxy, the selected tab indexes, the
 * drop position and whether the drop moves or copies. ToString renders all of this as multi-line
 * text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Talretec.Controls.Views;
using HclAppModule;
using BrineVo;
using System.Windows;

namespace Hcl.Layout
{
    public class SheetTabDragData
    {
        public enum ActionType
        {
            Move = 0,
            Copy = 1
        }
        public ActionType Action { get; set; }
        public HclDocProxy OwnerDocProxy { get; private set; }
        public int DropTargetIndex { get; set; }
        public List<int> SelectedTabIndexes { get; private set; }

        public SheetTabDragData(HclDocProxy ownerDocProxy, List<int> seletedTabIndexes)
        {
            this.OwnerDocProxy = ownerDocProxy;
            // Keeps the caller's list itself rather than a copy, so later changes to that list
            // show up here.
            this.SelectedTabIndexes = seletedTabIndexes;
        }

        public override string ToString()
        {
            // Needs OwnerDocProxy and SelectedTabIndexes to be non-null; the indexes are written
            // space-separated on one line.
            string res = Environment.NewLine + "[SheetTabDragData]" + Environment.NewLine;
            res += "- 보낸 Doc Title: " + OwnerDocProxy.GetDocumentTitle() + Environment.NewLine;
            res += "- 드랍된 인덱스: " + DropTargetIndex + Environment.NewLine;
            res += "- 선택된 시트 인덱스: ";
            foreach (int i in SelectedTabIndexes)
                res += i + " ";
            res += Environment.NewLine;
            return res;
        }

    }
}
