using BriraTor;
using HwpEngineWrapper;
using Talretec.Office.Dlg;

namespace Hwp.Actor
{
    /// <summary>
    /// The zoom dialog (the tool box's zoom button, the status bar's zoom figure): the common zoom
    /// dialog over the view's zoom (the engine's view options), and on OK the engine zooms to the
    /// ratio chosen.
    /// </summary>
    internal sealed class ZoomDlgActor : HwpDlgActor
    {
        public ZoomDlgActor()
        {
            DlgName = "ZoomDlg";
            SetId = ParameterSetID.ViewOptions;
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ZoomSetConverter();
        }
    }

    /// <summary>
    /// The view's zoom ratio is the dialog's percentage; the dialog gives a ratio, so the engine
    /// set it goes back to zooms by ratio (not by fitting the page).
    /// </summary>
    internal sealed class ZoomSetConverter : ParameterSetConverter
    {
        public ZoomSetConverter()
            : base(0, ParameterSetID.ViewOptions)
        {
            Add((int)ZoomDlg.ItemId.ZoomValue, Def.PIT_F, ParameterItemID.ViewOptions_ZoomRatio, Def.PIT_UI, false, ConvertDir.Both);
        }

        public override TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            TalretecParameterSet engineSet = base.ToEngineSet(dlgSet);
            engineSet.SetUInt(ParameterItemID.ViewOptions_ZoomType, Def.PIT_UI1, (uint)HwpView.HwpViewZoom.M_ZOOM_CUSTOM);
            return engineSet;
        }
    }
}
