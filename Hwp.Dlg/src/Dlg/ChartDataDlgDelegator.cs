/*
 * Four handlers turn chart-data dialog events into engine actions. Each one creates an action and
 * a context through the singleton action manager, using its own context id (45836, 45831, 45833 or
 * 45832). It then fills a parameter set of id 637 from the event arguments and executes the
 * action. Last, it disposes the context, the action and the set, in that order. The handlers keep
 * no state between calls or in the class.
 */
using System;
using System.Linq;
using Talretec.Office.Dlg;
using BriraTor;
using Hwpauto = HwpEngineWrapper;
using ParameterSet = BriraTor.TalretecParameterSet;
using ParameterArray = BriraTor.TalretecParameterArray;

namespace Hwp.Dlg
{
    public class ChartDataDlgDelegator : DlgDelegator
    {
        #region Dlg Event Handler

        /// <summary>
        /// Sends a batch of cell edits. The four event lists are read in parallel by position, so
        /// entry i of the row, column, type and value lists describes one cell. The row, column and
        /// type lists must each hold at least ValueList.Count entries.
        /// </summary>
        void ChartDataDlgDelegator_ChangeSeriesValue(object sender, ChangeSeriesValueEventArgs args)
        {
            Hwpauto.HwpAction ha = new Hwpauto.HwpAction(Hwpauto.HwpActionManager.GetInstance());
            Hwpauto.HwpActionContext ctx = new Hwpauto.HwpActionContext(45836);
            // The action and context created here are the ones passed to Execute below and
            // disposed afterwards. The same pattern appears in every handler.
            Hwpauto.HwpActionManager.GetInstance().CreateAction(ha, ctx);

            ParameterSet dlgSet = new ParameterSet(637);

            ParameterArray indexSetRowArray = new ParameterArray(28683);
            ParameterArray indexSetColArray = new ParameterArray(28682);
            ParameterArray indexSetCellTypeArray = new ParameterArray(28685);
            ParameterArray indexSetValueArray = new ParameterArray(28681);

            // Every array is sized to the number of values. For example, three edited cells give
            // four arrays of three slots, filled at positions 0, 1 and 2 in the loop.
            indexSetRowArray.SetCount(args.ValueList.Count);
            indexSetColArray.SetCount(args.ValueList.Count);
            indexSetCellTypeArray.SetCount(args.ValueList.Count);
            indexSetValueArray.SetCount(args.ValueList.Count);

            for (int i = 0; i < args.ValueList.Count; ++i)
            {
                indexSetRowArray.SetInt(i, 5, args.RowIndexesList[i]);
                indexSetColArray.SetInt(i, 5, args.ColIndexesList[i]);
                // The cell type is stored as its integer value.
                indexSetCellTypeArray.SetInt(i, 5, (int)args.TypesList[i]);
                indexSetValueArray.SetString(i, args.ValueList[i]);
            }

            // Each array goes under the same id it was constructed with, so the item id and the
            // array id always match here.
            dlgSet.SetItemArray(28683, indexSetRowArray);
            dlgSet.SetItemArray(28682, indexSetColArray);
            dlgSet.SetItemArray(28685, indexSetCellTypeArray);
            dlgSet.SetItemArray(28681, indexSetValueArray);

            ha.Execute(ctx, dlgSet);

            // The context is released before the action, and the parameter set last.
            if (ctx != null) ctx.Dispose();
            ha.Dispose();

            dlgSet.Dispose();
            dlgSet = null;
        }

        /// <summary>
        /// Sends one category change. The index goes in 28683 and the IsAddCategory flag in 28685.
        /// The text goes in 28684 only when that flag is true.
        /// </summary>
        void ChartDataDlgDelegator_ChangeCategory(object sender, ChangeCategoryEventArgs args)
        {
            Hwpauto.HwpAction ha = new Hwpauto.HwpAction(Hwpauto.HwpActionManager.GetInstance());
            Hwpauto.HwpActionContext ctx = new Hwpauto.HwpActionContext(45831);
            Hwpauto.HwpActionManager.GetInstance().CreateAction(ha, ctx);

            ParameterSet parameterSet = new ParameterSet(637);
            parameterSet.SetInt(28683, 4, args.Index);
            // Convert.ToInt32 maps true to 1 and false to 0.
            parameterSet.SetInt(28685, 4, Convert.ToInt32(args.IsAddCategory));
            if (args.IsAddCategory)
                parameterSet.SetString(28684, args.CategoryString);

            ha.Execute(ctx, parameterSet);

            if (ctx != null) ctx.Dispose();
            ha.Dispose();

            parameterSet.Dispose();
            parameterSet = null;

        }

        /// <summary>
        /// Sends a series removal, with the index in 28682 and every column label as a string array
        /// under 28680.
        /// </summary>
        void ChartDataDlgDelegator_DelSeries(object sender, DelSeriesEventArgs args)
        {
            Hwpauto.HwpAction ha = new Hwpauto.HwpAction(Hwpauto.HwpActionManager.GetInstance());
            Hwpauto.HwpActionContext ctx = new Hwpauto.HwpActionContext(45833);
            Hwpauto.HwpActionManager.GetInstance().CreateAction(ha, ctx);

            ParameterSet parameterSet = new ParameterSet(637);
            parameterSet.SetInt(28682, 4, args.Index);

            // Here the constructor takes the label count and no SetCount call follows. For
            // example, three labels fill slots 0 to 2.
            ParameterArray arr = new ParameterArray(args.ListColLabels.Count);

            for (int i = 0; i < args.ListColLabels.Count; ++i)
            {
                arr.SetString(i, args.ListColLabels[i]);
            }

            parameterSet.SetItemArray(28680, arr);

            ha.Execute(ctx, parameterSet);

            if (ctx != null) ctx.Dispose();
            ha.Dispose();

            parameterSet.Dispose();
            parameterSet = null;

        }

        /// <summary>
        /// Sends a series addition. It has the same shape as the removal handler, plus the series
        /// name as string 28684.
        /// </summary>
        void ChartDataDlgDelegator_AddSeries(object sender, AddSeriesEventArgs args)
        {
            Hwpauto.HwpAction ha = new Hwpauto.HwpAction(Hwpauto.HwpActionManager.GetInstance());
            Hwpauto.HwpActionContext ctx = new Hwpauto.HwpActionContext(45832);
            Hwpauto.HwpActionManager.GetInstance().CreateAction(ha, ctx);

            ParameterSet parameterSet = new ParameterSet(637);
            parameterSet.SetInt(28682, 4, args.Index);
            parameterSet.SetString(28684, args.SeriesName);

            ParameterArray arr = new ParameterArray(args.ListColLabels.Count);

            for (int i = 0; i < args.ListColLabels.Count; ++i)
            {
                arr.SetString(i, args.ListColLabels[i]);
            }

            parameterSet.SetItemArray(28680, arr);

            ha.Execute(ctx, parameterSet);

            if (ctx != null) ctx.Dispose();
            ha.Dispose();

            parameterSet.Dispose();
            parameterSet = null;

        }

        #endregion
    }
}
