/*
 * Refreshes the controls of a 3D effect panel from parameter sets that the current frame's UI
 * helper returns. Every updater checks the widget's concrete type, then gets the current frame
 * from the app singleton and its UI helper, returning silently if any of these is missing. All
 * updaters except the reset one then ask the helper for a bevel, shape-3D or scene-3D set by
 * parameter type. They proceed only if the set's ID matches the expected 32802, 32803 or 32801,
 * and copy numbered items into sliders, spins or a color button. An absent item marks that control
 * don't-care, and each call stands alone with no state kept between updaters.
 */
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Hcl.Updater;
using Talretec.Office.Util; // ParameterSetUtil use
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Shape
{
    /// <summary>
    /// Fills the top bevel group box's width and height slider and spin pairs from the bevel set
    /// for kBevelTop, and enables or disables the effect sub-panel depending on whether that set
    /// exists.
    /// </summary>
    class ShapeBevelTopUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            // Only a GroupBox is handled, because every control below is found by name through its
            // Find method, so any other widget type leaves the panel unchanged.
            GroupBox pSubPanel = widget as GroupBox;
            if (pSubPanel == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null) return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null)
                return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetBevelSet(HclAppModule.ParameterType.kBevelTop);
            // With no bevel set, the whole group box is put into the don't-care state and the
            // effect sub-panel is disabled, but only if that sub-panel is found; either way the
            // method returns without touching the sliders or spins.
            if (pSet == null)
            {
                if (pSubPanel.Find("IDC_BevelTopEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (pSubPanel.Find("IDC_BevelTopEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                // A present set re-enables the sub-panel, so a panel disabled by an earlier update
                // with no set becomes usable again once a set returns.
                if (pSubPanel.Find("IDC_BevelTopEffectSubPanel", true) != null)
                {
                    (pSubPanel.Find("IDC_BevelTopEffectSubPanel", true) as Widget).IsEnabled = true;
                }
            }

            // The sub-panel is enabled before this ID test, so a set with, say, ID 32803 leaves
            // the sub-panel enabled while the sliders and spins keep their previous values.
            if (pSet.GetSetID() != 32802)
            {
                pSet = null;
                return;
            }

            if (pSet != null)
            {
                // Width controls read item 40963 and height controls read item 40962; each control
                // is checked and filled on its own, so a missing slider does not stop its spin
                // from being updated.
                Slider pWidthSlider = pSubPanel.Find("IDC_BevelTopWidthSlider", true) as Slider;
                if (pWidthSlider != null)
                {
                    // When the set lacks the item, the control is flagged don't-care instead of
                    // being given a value, which lets it show an indeterminate state rather than a
                    // number.
                    if (pSet.ItemExist(40963))
                        pWidthSlider.Value = pSet.GetFloat(40963);
                    else
                        pWidthSlider.IsDontCare = true;
                }

                Spin pWidthSpin = pSubPanel.Find("IDC_BevelTopWidthSpin", true) as Spin;
                if (pWidthSpin != null)
                {
                    if (pSet.ItemExist(40963))
                        pWidthSpin.Value = pSet.GetFloat(40963);
                    else
                        pWidthSpin.IsDontCare = true;
                }

                Slider pHeightSlider = pSubPanel.Find("IDC_BevelTopHeightSlider", true) as Slider;
                if (pHeightSlider != null)
                {
                     if (pSet.ItemExist(40962))
                        pHeightSlider.Value = pSet.GetFloat(40962);
                    else
                        pHeightSlider.IsDontCare = true;
                }

                Spin pHeightSpin = pSubPanel.Find("IDC_BevelTopHeightSpin", true) as Spin;
                if (pHeightSpin != null)
                {
                    if (pSet.ItemExist(40962))
                        pHeightSpin.Value = pSet.GetFloat(40962);
                    else
                        pHeightSpin.IsDontCare = true;
                }
            }

            pSet = null;
        }

        #endregion
    }

    /// <summary>
    /// Mirrors the top bevel updater for kBevelBottom and the Bottom-named controls, using the same
    /// set ID 32802 and the same item keys, 40963 for width and 40962 for height.
    /// </summary>
    class ShapeBevelBottomUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            GroupBox pSubPanel = widget as GroupBox;
            if (pSubPanel == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null) return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null)
                return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetBevelSet(HclAppModule.ParameterType.kBevelBottom);
            // No bottom bevel set means don't-care for the group box and a disabled sub-panel,
            // provided the sub-panel is found; the early return skips every value below.
            if (pSet == null)
            {
                if (pSubPanel.Find("IDC_BevelBottomEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (pSubPanel.Find("IDC_BevelBottomEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                // Re-enabling here happens before the ID test, matching the top bevel updater's
                // order.
                if (pSubPanel.Find("IDC_BevelBottomEffectSubPanel", true) != null)
                {
                    (pSubPanel.Find("IDC_BevelBottomEffectSubPanel", true) as Widget).IsEnabled = true;
                }
            }

            if (pSet.GetSetID() != 32802)
            {
                pSet = null;
                return;
            }

            if (pSet != null)
            {
                Slider pWidthSlider = pSubPanel.Find("IDC_BevelBottomWidthSlider", true) as Slider;
                if ( pWidthSlider != null )
                {
                    if (pSet.ItemExist(40963))
                        pWidthSlider.Value = pSet.GetFloat(40963);
                    else
                        pWidthSlider.IsDontCare = true;
                }

                Spin pWidthSpin = pSubPanel.Find("IDC_BevelBottomWidthSpin", true) as Spin;
                if ( pWidthSpin != null )
                {
                    if (pSet.ItemExist(40963))
                        pWidthSpin.Value = pSet.GetFloat(40963);
                    else
                        pWidthSpin.IsDontCare = true;
                }

                Slider pHeightSlider = pSubPanel.Find("IDC_BevelBottomHeightSlider", true) as Slider;
                if ( pHeightSlider != null )
                {
                     if (pSet.ItemExist(40962))
                        pHeightSlider.Value = pSet.GetFloat(40962);
                    else
                        pHeightSlider.IsDontCare = true;
                }

                Spin pHeightSpin = pSubPanel.Find("IDC_BevelBottomHeightSpin", true) as Spin;
                if ( pHeightSpin != null )
                {
                    if (pSet.ItemExist(40962))
                        pHeightSpin.Value = pSet.GetFloat(40962);
                    else
                        pHeightSpin.IsDontCare = true;
                }
            }

            pSet = null;
        }

        #endregion
    }

    /// <summary>
    /// Updates a single slider or spin that is itself the widget, reading extrusion height from
    /// item 40964 of the kShape3DHeight shape-3D set.
    /// </summary>
    class ShapeExtrusionHeightUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            // Both casts are tried so one class serves either control kind, and only a widget that
            // is neither returns early.
            Slider pSlider = widget as Slider;
            Spin pSpin = widget as Spin;
            if (pSlider == null && pSpin == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null) return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null)
                return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetSp3DSet(HclAppModule.ParameterType.kShape3DHeight);
            // A missing set, or one whose ID is not 32803, returns before any value is written, so
            // the control keeps what it showed before.
            if (pSet == null || pSet.GetSetID() != 32803)
            {
                if (pSet != null)
                    pSet = null;

                return;
            }

            if (pSet != null)
            {
                // Slider and spin are handled in separate blocks because either reference may be
                // null depending on the widget passed in.
                if (pSlider != null)
                {
                    if (pSet.ItemExist(40964))
                        pSlider.Value = pSet.GetFloat(40964);
                    else
                        pSlider.IsDontCare = true;
                }

                if (pSpin != null)
                {
                    if (pSet.ItemExist(40964))
                        pSpin.Value = pSet.GetFloat(40964);
                    else
                        pSpin.IsDontCare = true;
                }
            }

            pSet = null;
        }

        #endregion
    }
    
	/// <summary>
	/// Sets a color button's ColorInfo from the nested color set stored under item 40965 of the
	/// kShape3DHeight shape-3D set, together with a color scheme built from the kFont parameter
	/// set.
	/// </summary>
	class ShapeExtrusionColorUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            ColorButton pColorButton = widget as ColorButton;
            if (pColorButton == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null) return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null) return;

            // The set must carry ID 32803, the same shape-3D ID the height updater checks.
            BriraTor.TalretecParameterSet pSet = pHelper.GetSp3DSet(HclAppModule.ParameterType.kShape3DHeight);
            if( pSet == null || pSet.GetSetID() != 32803 )
            {
                if (pSet != null) pSet = null;
                return;
            }

            if (pSet != null && pColorButton != null)
            {
                if (pSet.ItemExist(40965))
                {
                    // The nested set is converted to a ColorInfo first and disposed right after,
                    // so it is not held beyond this call.
                    BriraTor.TalretecParameterSet pColor = pSet.GetItemSet(40965);	

                    ColorInfo pColorInfo = ParameterSetUtil.ToColorInfo(pColor);
                    if (pColor != null) { pColor.Dispose(); pColor = null; }

                    // The -1, -1 arguments are passed through unchanged to the helper. If no set
                    // comes back, pColorScheme stays null and the color info is given a null
                    // scheme reference.
                    BriraTor.TalretecParameterSet pScheme = pHelper.GetParameterSet(HclAppModule.ParameterType.kFont, -1, -1);
                    ColorScheme pColorScheme = null;
                    if (pScheme != null)
                    {
                        pColorScheme = ParameterSetUtil.ToColorScheme(pScheme);
                        if (pScheme != null) { pScheme.Dispose(); pScheme = null; }
                    }

                    // The scheme is attached to the color info before the info is handed to the
                    // button, so the button receives both in one assignment.
                    pColorInfo.ColorSchemeRef = pColorScheme;
                    pColorButton.ColorInfo = pColorInfo;
                }
                else
                    pColorButton.ColorInfo = null;
            }

            pSet = null;			
        }

        #endregion
    }

    /// <summary>
    /// Keeps the 3D material button enabled while the helper returns a kMaterialType shape-3D set
    /// whose ID is 32803.
    /// </summary>
    class Shape3DMaterialUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button pButton = widget as Button;
            if (pButton == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null)
                return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null)
                return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetSp3DSet(HclAppModule.ParameterType.kMaterialType);
            // A missing or mismatched set returns before IsEnabled is touched, so the button keeps
            // whatever enabled state it already had.
            if (pSet == null || pSet.GetSetID() != 32803)
            {
                if (pSet != null) pSet = null;
                return;
            }

            if (pSet == null)
            {
                DonCareMaker.Set(widget);
                pButton.IsEnabled = false;
            }
            else
                pButton.IsEnabled = true;

            pSet = null;
        }

        #endregion
    }

    /// <summary>
    /// Keeps the 3D light button enabled while the helper returns a kLightType scene-3D set whose
    /// ID is 32801.
    /// </summary>
    class Shape3DLightUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button pButton = widget as Button;
            if (pButton == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null)
                return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null) return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetScene3DSet(HclAppModule.ParameterType.kLightType);
            // Scene-3D sets are identified by ID 32801. Returning here leaves the button's enabled
            // state as it was.
            if (pSet == null || pSet.GetSetID() != 32801)
            {
                if (pSet != null) pSet = null;
                return;
            }

            if (pSet == null)
            {
                DonCareMaker.Set(widget);
                pButton.IsEnabled = false;
            }
            else
                pButton.IsEnabled = true;

            pSet = null;
        }

        #endregion
    }

    /// <summary>
    /// Updates the light angle spin from item 40967 of the kLightAngle scene-3D set.
    /// </summary>
    class ShapeEffect3DLightAngleUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Spin pSpin = widget as Spin;
            if (pSpin == null) return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null) return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null) return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetScene3DSet(HclAppModule.ParameterType.kLightAngle);

            if (pSet == null || pSet.GetSetID() != 32801)
            {
                if (pSet != null) pSet = null;
                return;
            }

            // A set with ID 32801 that lacks item 40967 flags the spin don't-care instead of
            // giving it a value.
            if (pSet != null && pSpin != null)
            {
                if (pSet.ItemExist(40967))
                    pSpin.Value = pSet.GetFloat(40967);
                else
                    pSpin.IsDontCare = true;
            }

            pSet = null;
        }

        #endregion
    }

    /// <summary>
    /// Fills the rotation panel in two stages: X, Y, Z and field of view come from the kRotation3D
    /// scene-3D set, then depth comes from the kExtrusionHeight shape-3D set.
    /// </summary>
    class Effect3DRotationUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Linear pLinear = widget as Linear;
            if (pLinear == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null)
                return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null)
                return;

            BriraTor.TalretecParameterSet pSet = pHelper.GetScene3DSet(HclAppModule.ParameterType.kRotation3D);
            // This early return also skips the depth stage below, so a scene set with, say, ID
            // 32803 leaves the depth spin unchanged even if a valid shape-3D set exists.
            if (pSet == null || pSet.GetSetID() !=  32801)
            {
                if (pSet != null) pSet = null;
                return;
            }

            if (pSet != null)
            {
                // The axes map to item keys out of order: X reads 40964, Y reads 40963 and Z reads
                // 40965, within the scene-3D set.
                Spin pXSpin = pLinear.Find("IDC_Effect3DRotationXSpin", true) as Spin;
                if (pXSpin != null)
                {
                    if (pSet.ItemExist(40964))
                        pXSpin.Value = pSet.GetFloat(40964);
                    else
                        pXSpin.IsDontCare = true;
                }

                Spin pYSpin = pLinear.Find("IDC_Effect3DRotationYSpin", true) as Spin;
                if (pYSpin != null)
                {
                    if (pSet.ItemExist(40963))
                        pYSpin.Value = pSet.GetFloat(40963);
                    else
                        pYSpin.IsDontCare = true;
                }

                Spin pZSpin = pLinear.Find("IDC_Effect3DRotationZSpin", true) as Spin;
                if (pZSpin != null)
                {
                    if (pSet.ItemExist(40965))
                        pZSpin.Value = pSet.GetFloat(40965);
                    else
                        pZSpin.IsDontCare = true;
                }

                // These four lookups are dereferenced below without null checks, so the Linear is
                // expected to contain every one of the named field-of-view controls.
                Label pFOVLabel = pLinear.Find("IDC_Effect3DRotationFOVLabel", true) as Label;
                Spin pFOVSpin = pLinear.Find("IDC_Effect3DRotationFOVSpin", true) as Spin;
                Button pNarrowButton = pLinear.Find("IDC_Effect3DRotationFOVNarrowButton", true) as Button;
                Button pWideButton = pLinear.Find("IDC_Effect3DRotationFOVWideButton", true) as Button;

                // All four field-of-view controls are collapsed before the test below, so the
                // block that follows runs only when the spin's visibility is not Collapse.
                pFOVLabel.Visibility = AttrType.Visibility.Collapse;
                pFOVSpin.Visibility = AttrType.Visibility.Collapse;
                pNarrowButton.Visibility = AttrType.Visibility.Collapse;
                pWideButton.Visibility = AttrType.Visibility.Collapse;

                if (pFOVSpin.Visibility != AttrType.Visibility.Collapse && pFOVSpin != null)
                {
                    if (pSet.ItemExist(40962))
                    {
                        // When this block runs, only camera type 1 shows the stored field of view
                        // from item 40962; any other camera type shows 0 and locks the spin.
                        if (pHelper.GetCameraType() == 1)
                        {
                            pFOVSpin.Value = pSet.GetFloat(40962);
                            pFOVSpin.IsEnabled = true;
                        }
                        else
                        {
                            pFOVSpin.Value = 0;
                            pFOVSpin.IsEnabled = false;
                        }
                    }
                    else
                        pFOVSpin.IsDontCare = true;
                }
            }

            pSet = null;

            // Depth : Extrusion값과 동일
            pSet = pHelper.GetSp3DSet(HclAppModule.ParameterType.kExtrusionHeight);
            // The depth stage needs its own ID check because it reads a different set, a shape-3D
            // one identified by 32803.
            if (pSet == null || pSet.GetSetID() != 32803)
            {
                if (pSet != null) pSet = null;
                return;
            }

            if (pSet != null)
            {
                // Depth reads item 40967 of the extrusion-height set, and a missing item flags the
                // spin don't-care.
                Spin pDepthSpin = pLinear.Find("IDC_Effect3DRotationShapeDepthSpin", true) as Spin;
                if (pDepthSpin != null)
                {
                    if (pSet.ItemExist(40967))
                        pDepthSpin.Value = pSet.GetFloat(40967);
                    else
                        pDepthSpin.IsDontCare = true;
                }
            }

            pSet = null;
        }

        #endregion
    }

    /* 3차원 효과 초기화 된것인지 확인 */
    class ResetShape3DEffectUpdater : HclUpdater
    {
        #region HclUpdater 멤버

        /// <summary>
        /// Disables the button and marks it don't-care when the helper reports that the shape-3D
        /// set is empty, and enables it otherwise. Unlike the other updaters, it reads no parameter
        /// set and checks no set ID.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button pButton = widget as Button;
            if (pButton == null)
                return;

            HclFrame pFrame = HclApp.Instance.Current;
            if (pFrame == null)
                return;

            HclAppModule.UIHelper pHelper = pFrame.GetUIHelper();
            if (pHelper == null)
                return;

            // The early return after disabling keeps the enable call below from undoing it in the
            // same update.
            if (pHelper.IsEmptyShape3DSet())
            {
                DonCareMaker.Set(widget);
                pButton.IsEnabled = false;
                return;
            }

            pButton.IsEnabled = true;
        }

        #endregion
    }
}
