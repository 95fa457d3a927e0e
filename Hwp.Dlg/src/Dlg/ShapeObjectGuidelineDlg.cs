/*
 * Binds the check boxes and radio groups of the shape guideline page to numbered parameter-set
 * items. The dialog combines the common layout XML with that page.
 */
using Talretec.Foundation.Interface;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Office.Dlg;
using Talretec.Office.UI;



namespace Hwp.Dlg
{
    internal sealed class ShapeObjectGuidelineDlg_CommonPage : DialogPage 
    {
        protected override void OnBindData(ParameterSetBinder binder)
        {
            base.OnBindData(binder);
            // Each call pairs a control id with a parameter-set item. Check boxes use
            // BindCheckable and radio groups use BindSelectable.
            binder.BindCheckable("IDC_CHECK_MAGNET", 28672);
            binder.BindCheckable("IDC_CHECK_SHOW", 28674);
            binder.BindCheckable("IDC_CHECK_TOOLTIP", 28676);
            binder.BindCheckable("IDC_CHECK_TOOLTIP_SIZEINFO", 28678);

            binder.BindSelectable("IDC_RADIO_SELECT", 28673);
            binder.BindSelectable("IDC_RADIO_SOLID_LINE", 28675);
            binder.BindSelectable("IDC_RADIO_PAGE", 28677);
        }
    }

    internal sealed class ShapeObjectGuidelineDlg : Dialog
    {
        public ShapeObjectGuidelineDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_shape_object_guideline_dlg_hwp.xml", new ShapeObjectGuidelineDlg_CommonPage())
        {
        }
    }
}
