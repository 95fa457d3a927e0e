/*
 * Shows or hides the children of a grid widget according to chart parameter item 40979 of the
 * current frame. Values 3, 4, 6 and 14 each select a set of child ids to show, and every other
 * child is hidden. Any other value, or an absent item, hides all children. For those four values,
 * the child with id IDC_ExplosionLabel also gets a caption from the string manager. Non-grid
 * widgets are left untouched, but the parameter set is still fetched and disposed.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class SeriesPieGroupUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            // nSeriesType stays 0 when the item is absent, and 0 is not in the list below, so that
            // case takes the hide-all branch.
            bool IsPieOfPie = false;
            int nSeriesType = 0;
            if (paramSet.ItemExist(40979))
            {
                nSeriesType = paramSet.GetInt(40979);
                if (nSeriesType == 3 || nSeriesType == 4 || nSeriesType == 6
                    || nSeriesType == 14)
                    IsPieOfPie = true;
            }

            // The as-cast yields null for non-grid widgets, so they skip straight to disposal.
            Grid grid = widget as Grid;
            if (grid != null)
            {
                if (!IsPieOfPie)
                {
                    // Hides every child of the grid, including any id not named in the branches
                    // below.
                    foreach (Widget child in grid.Children)
                        child.Visibility = AttrType.Visibility.Hide;
                }
                else
                {
                    foreach (Widget child in grid.Children)
                    {
                        // Value 3 shows the FirstSlide, Explosion and HoleSize label, slider and
                        // spin triples.
                        if (nSeriesType == 3)
                        {
                            if (child.Id == "IDC_FirstSlideLabel" || child.Id == "IDC_FirstSlideSlider" || child.Id == "IDC_FirstSlideSpin" ||
                                child.Id == "IDC_ExplosionLabel" || child.Id == "IDC_ExplosionSlider" || child.Id == "IDC_ExplosionSpin" ||
                                child.Id == "IDC_HoleSizeLabel" || child.Id == "IDC_HoleSizeSlider" || child.Id == "IDC_HoleSizeSpin")
                                child.Visibility = AttrType.Visibility.Show;
                            else
                                child.Visibility = AttrType.Visibility.Hide;
                        }
                        else if (nSeriesType == 4)
                        {
                            // Value 4 shows the GapWidth, Explosion and SecondSize triples
                            // instead, so the first-slide and hole-size controls are hidden.
                            if (child.Id == "IDC_GapWidthLabel" || child.Id == "IDC_GapWidthSlider" || child.Id == "IDC_GapWidthSpin" ||
                                child.Id == "IDC_ExplosionLabel" || child.Id == "IDC_ExplosionSlider" || child.Id == "IDC_ExplosionSpin" ||
                                child.Id == "IDC_SecondSizeLabel" || child.Id == "IDC_SecondSizeSlider" || child.Id == "IDC_SecondSizeSpin")
                                child.Visibility = AttrType.Visibility.Show;
                            else
                                child.Visibility = AttrType.Visibility.Hide;
                        }
                        else if (nSeriesType == 6 || nSeriesType == 14)
                        {
                            // Values 6 and 14 share one set: only the FirstSlide and Explosion
                            // triples are shown.
                            if (child.Id == "IDC_FirstSlideLabel" || child.Id == "IDC_FirstSlideSlider" || child.Id == "IDC_FirstSlideSpin" ||
                                child.Id == "IDC_ExplosionLabel" || child.Id == "IDC_ExplosionSlider" || child.Id == "IDC_ExplosionSpin")
                                child.Visibility = AttrType.Visibility.Show;
                            else
                                child.Visibility = AttrType.Visibility.Hide;
                        }
                        // The explosion label is shown in every branch, and this caption step runs
                        // on every update, after the visibility choice. Value 3 loads
                        // IDS_DoughnutExplosion; 4, 6 and 14 load IDS_PieExplosion.
                        if (child.Id == "IDC_ExplosionLabel")
                        {
                            string captionId = "IDS_PieExplosion";
                            if (nSeriesType == 3)
                                captionId = "IDS_DoughnutExplosion";
                            (child as Label).Caption = HclApp.StringManager.GetString(captionId, false);
                        }
                    }
                }
            }

            paramSet.Dispose();
            paramSet = null;
        }
    }
}
