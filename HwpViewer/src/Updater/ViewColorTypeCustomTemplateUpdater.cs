/*
 * Checks a checkable widget when the active view's color type matches this updater's action,
 * reading the type from the view's properties and comparing it with the negated ActionId.
 */
namespace Hwp.Updater
{
    class ViewColorTypeCustomTemplateUpdater : HwpUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            bool checkState = false;
            // With no active view or native view the widget is left untouched rather than
            // unchecked.
            if (frame.ActiveView == null || frame.ActiveView.GetNative() == null)
                return;
            // The property lookup happens only when bit 0x40000 of the view flag is set; otherwise
            // the widget is unchecked.
            if ((frame.ActiveView.GetNative().GetViewFlag() & 0x40000) != 0)
            {
                int iViewType = 0;
                BriraTor.TalretecParameterSet prop = new BriraTor.TalretecParameterSet(516);
                if (frame.LayoutManager.ActiveView == null ||
                    (frame.LayoutManager.ActiveView.GetNative() == null) ||
                    (frame.LayoutManager.ActiveView.GetNative().GetHwpView() == null))
                    return;

                frame.LayoutManager.ActiveView.GetNative().GetHwpView().GetProperties(prop);
                if (prop.ItemExist(16394))
                {
                    // 밝기, 대비, 감마 관련 속성
                    BriraTor.TalretecParameterSet set = prop.GetItemSet(16394);
                    if (set != null)
                    {
                        if (set.ItemExist(16389))
                            iViewType = set.GetUInt(16389);
                    }
                }

                // The action id is negated before comparing, so ActionId -3 matches a stored type
                // of 3; when either item is missing the type stays 0.
                if ((-ActionId) == iViewType)
                    checkState = true;
            }

            // IsChecked
            Talretec.Foundation.Interface.ITalretecCheckable checkable = widget as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable != null)
                checkable.IsChecked = checkState;
        }
    }
}
