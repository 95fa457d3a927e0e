/*
 * Sets picture-effect controls from the current frame's image-effect parameter set. Each updater
 * gets the current HclFrame, then its UI helper, then the helper's image-effect set, and stops at
 * the first null. The recolor updater checks the buttons that match the stored recolor type. The
 * brightness and contrast updaters return a validity flag and a percent value for a number
 * control. The watermark updater ticks its box for only one brightness and contrast pair. Nested
 * sets taken with GetItemSet are disposed before return, while the top-level set is only released
 * by clearing the local.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Hcl.Updater;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office;
using Talretec.Office.Util;

namespace Hcl.Updater.Shape
{
    using Math = System.Math;
    // 그림 색조 업데이터
    class PictureRecolorPanelUpdater : HclUpdater
    {
        /// <summary>
        /// Returns null at the first missing link in the frame, helper and image-effect chain, so
        /// callers must null-check the result before reading items.
        /// </summary>
        protected BriraTor.TalretecParameterSet GetParameterSet()
        {
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
                return null;

            HclAppModule.UIHelper helper = curFrame.GetUIHelper( );
            if (helper == null)
                return null;

            BriraTor.TalretecParameterSet parameterSet = helper.GetImageEffectSet();
            if( parameterSet == null )
                return null;

            return parameterSet;
        }

        #region override
        /// <summary>
        /// Enablement is left to the frame's action check for picture recoloring, and with no
        /// current frame the control is disabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
                return false;

            return curFrame.IsEnabledAction((int)HiBoard.BoardAction.kPictureRecoloring);
        }

        /// <summary>
        /// A null widget, a non-Panel widget, a missing frame or a missing helper each returns
        /// before any button is touched, so the buttons keep their previous check state.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if( widget == null )
                return;

            Panel pPanelRoot = widget as Panel;
            if( pPanelRoot == null )
                return;

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
                return;

            HclAppModule.UIHelper helper = curFrame.GetUIHelper( );
            if (helper == null)
                return;

            // 1. 색조 종류 업데이트
            int iRecolorType = 0;

            // The recolor type stays 0 when either the set or the kImageRecolorType item is
            // missing. The buttons then reflect type 0: with no set, None is checked only if
            // kImageRecolorNone equals 0.
            BriraTor.TalretecParameterSet parameterSet = GetParameterSet();
            if(parameterSet!=null && parameterSet.ItemExist((int)HclAppModule.ItemID.kImageRecolorType) )
                iRecolorType = parameterSet.GetUInt((int)HclAppModule.ItemID.kImageRecolorType);

            (pPanelRoot.Find("IDC_None", true) as Button).IsChecked = (iRecolorType == (int)HclAppModule.ImageRecolorOptions.kImageRecolorNone);
            (pPanelRoot.Find("IDC_Grayscale", true) as Button).IsChecked = (iRecolorType == (int)HclAppModule.ImageRecolorOptions.kImageRecolorGrayscale);
            (pPanelRoot.Find("IDC_BlackOrWhite", true) as Button).IsChecked = (iRecolorType == (int)HclAppModule.ImageRecolorOptions.kImageRecolorBlackOrWhite);

            bool bIsSepia = false;
            // The select-color type covers both sepia and duotone. IsSepia inspects the minimum
            // foreground color, and any other color counts as duotone.
            if (iRecolorType == (int)HclAppModule.ImageRecolorOptions.kImageRecolorSelectColor)
            {
                if (parameterSet != null && parameterSet.ItemExist((int)HclAppModule.ItemID.kMinForegroundColor))
                {
                    // The sub-set is disposed right after IsSepia reads it, so IsSepia must not
                    // keep a reference to it beyond the call.
                    BriraTor.TalretecParameterSet subSet = parameterSet.GetItemSet((int)HclAppModule.ItemID.kMinForegroundColor);
                    bIsSepia = helper.IsSepia( subSet );
                    if( subSet != null )
                    {
                        subSet.Dispose();
                        subSet = null;
                    }
                }
            }
            (pPanelRoot.Find("IDC_Sepia", true) as Button).IsChecked = ((iRecolorType == (int)HclAppModule.ImageRecolorOptions.kImageRecolorSelectColor) && bIsSepia);

            // Only the duotone button is looked up for presence before use, so a panel without it
            // still updates the other four buttons.
            if (pPanelRoot.Find("IDC_RecolorDuotone", true) != null)
            {
                (pPanelRoot.Find("IDC_RecolorDuotone", true) as Button).IsChecked = ((iRecolorType == (int)HclAppModule.ImageRecolorOptions.kImageRecolorSelectColor) && !bIsSepia);
            }

            parameterSet = null;
        }
        #endregion
    }

    // 그림 밝기 업데이터
    class PictureBrightnessUpdater : HclNumberEditableUpdater
    {
        #region override HclNumberEditableUpdater
        /// <summary>
        /// Returns a pair of a validity flag and a value. A missing frame, helper or image-effect
        /// set gives (false, 0). A missing brightness/contrast group gives (true, 0), and a missing
        /// brightness item gives (false, 0).
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue( )
        {
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
                return new KeyValuePair<bool, float>( false, 0.0f );

            HclAppModule.UIHelper helper = curFrame.GetUIHelper( );
            if (helper == null)
                return new KeyValuePair<bool, float>( false, 0.0f );

            BriraTor.TalretecParameterSet pImageEffectSet = helper.GetImageEffectSet( );
            if (pImageEffectSet == null)
                return new KeyValuePair<bool, float>( false, 0.0f );

            // 밝기, 대비 항목 
            if( pImageEffectSet.ItemExist( ( int )HclAppModule.ItemID.kPictureBrightnessContrast ) == false )
            {
                pImageEffectSet = null;
                // A missing brightness/contrast group is reported as a valid 0. A missing
                // brightness item inside the group is reported as not valid instead.
                return new KeyValuePair<bool, float>( true, 0.0f );
            }

            BriraTor.TalretecParameterSet pBrightnessContrastSet = pImageEffectSet.GetItemSet( ( int )HclAppModule.ItemID.kPictureBrightnessContrast );
            if (pBrightnessContrastSet == null)
            {
                pImageEffectSet = null;
                return new KeyValuePair<bool, float>( true,0.0f );
            }

            // 밝기 항목
            if (pBrightnessContrastSet.ItemExist( ( int )HclAppModule.ItemID.kBrightness ) == false)
            {
                pBrightnessContrastSet.Dispose();
                pBrightnessContrastSet = null;

                pImageEffectSet = null;

                return new KeyValuePair<bool, float>( false, 0.0f );
            }

            // The stored fraction is scaled to a percent, so 0.25 becomes 25 and -0.3 becomes -30.
            float fValue = pBrightnessContrastSet.GetFloat( ( int )HclAppModule.ItemID.kBrightness ) * 100.0f;

            // Only the nested brightness/contrast set is disposed. The image-effect set from the
            // helper is just dropped by clearing the local.
            pBrightnessContrastSet.Dispose();
            pBrightnessContrastSet = null;

            pImageEffectSet = null;

            return new KeyValuePair<bool, float>( true, fValue );
        }
        #endregion
    }
    
    // 그림 대비 업데이터
    class PictureContrastUpdater : HclNumberEditableUpdater
    {
        #region override HclNumberEditableUpdater
        /// <summary>
        /// Follows the same steps and return pairs as the brightness updater, but reads the
        /// kContrast item of the brightness/contrast group.
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue( )
        {
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
                return new KeyValuePair<bool, float>( false, 0.0f );

            HclAppModule.UIHelper helper = curFrame.GetUIHelper( );
            if (helper == null)
                return new KeyValuePair<bool, float>( false, 0.0f );

            BriraTor.TalretecParameterSet pImageEffectSet = helper.GetImageEffectSet();
            if (pImageEffectSet == null)
                return new KeyValuePair<bool, float>( false, 0.0f );

            // 밝기, 대비 항목 
            if (pImageEffectSet.ItemExist( (int)HclAppModule.ItemID.kPictureBrightnessContrast ) == false)
            {
                pImageEffectSet = null;
                return new KeyValuePair<bool, float>( true, 0.0f );
            }

            BriraTor.TalretecParameterSet pBrightnessContrastSet = pImageEffectSet.GetItemSet( (int)HclAppModule.ItemID.kPictureBrightnessContrast );
            if (pBrightnessContrastSet == null)
            {
                pImageEffectSet = null;
                return new KeyValuePair<bool, float>( true, 0.0f );
            }

            // 대비 항목
            if (pBrightnessContrastSet.ItemExist( (int)HclAppModule.ItemID.kContrast ) == false)
            {
                pBrightnessContrastSet.Dispose();
                pBrightnessContrastSet = null;

                pImageEffectSet = null;

                return new KeyValuePair<bool, float>( false, 0.0f );
            }

            // Scales the contrast fraction to a percent, so a stored -0.5 yields -50.
            float fValue = pBrightnessContrastSet.GetFloat( (int)HclAppModule.ItemID.kContrast ) * 100.0f;

            pBrightnessContrastSet.Dispose();
            pBrightnessContrastSet = null;

            pImageEffectSet = null;

            return new KeyValuePair<bool, float>( true, fValue );
        }
        #endregion
    }

    // 그림 색온도 업데이터
    class PictureColorTemperatureUpdater : HclNumberEditableUpdater
    {
    }

    // 그림 선명도 업데이터
    class PictureSharpenSoftenUpdater : HclNumberEditableUpdater
    {
    }

    // 그림 채도 업데이터
    class PictureColorSaturationUpdater : HclNumberEditableUpdater
    {
    }

    // 워터마크 효과 업데이터
    class WatermarkEffectUpdater : HclUpdater
    {
        #region override HclUpdater
        /// <summary>
        /// The box is checked only when the group holds both items and they match the watermark
        /// pair below. Early returns on the widget, frame or helper leave the box as it was, while
        /// a missing set or item unchecks it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Check watermarkCheck = widget as Check;
            if(watermarkCheck == null)
                return;

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
                return;

            HclAppModule.UIHelper helper = curFrame.GetUIHelper( );
            if (helper == null)
                return;

            // These are doubles, so the float values read below are widened before the tolerance
            // comparison.
            double brightness = 0.0f;
            double contrast = 0.0f;

            BriraTor.TalretecParameterSet pImageEffectSet = helper.GetImageEffectSet();
            if( pImageEffectSet == null )
            {
                watermarkCheck.IsChecked = false;
                return;
            }

            // 밝기, 대비 항목 
            if (pImageEffectSet.ItemExist( (int)HclAppModule.ItemID.kPictureBrightnessContrast ) == false)
            {
                watermarkCheck.IsChecked = false;
                pImageEffectSet = null;
                return;
            }

            BriraTor.TalretecParameterSet pBrightnessContrastSet = pImageEffectSet.GetItemSet( (int)HclAppModule.ItemID.kPictureBrightnessContrast );

            if (pBrightnessContrastSet == null)
            {
                watermarkCheck.IsChecked = false;
                pImageEffectSet = null;
                return;
            }

            // 밝기 항목
            if (pBrightnessContrastSet.ItemExist( (int)HclAppModule.ItemID.kBrightness ) == false)
            {
                watermarkCheck.IsChecked = false;
                pBrightnessContrastSet.Dispose();
                pBrightnessContrastSet = null;
                pImageEffectSet = null;
                return;
            }

            // 대비 항목
            if (pBrightnessContrastSet.ItemExist( (int)HclAppModule.ItemID.kContrast ) == false)
            {
                watermarkCheck.IsChecked = false;
                pBrightnessContrastSet.Dispose();
                pBrightnessContrastSet = null;
                pImageEffectSet = null;
                return;
            }

            // For example, 0.7f widens to about 0.699999988, which is within 0.0001 of 0.7, and
            // -0.5f widens exactly to -0.5.
            brightness = pBrightnessContrastSet.GetFloat( (int)HclAppModule.ItemID.kBrightness );
            contrast = pBrightnessContrastSet.GetFloat( (int)HclAppModule.ItemID.kContrast );

            // The tolerances differ: brightness must match within 0.0001 and contrast within
            // 0.001, because both are stored as floats.
            if (Math.Abs( brightness - 0.7 ) < 0.0001 && Math.Abs( contrast - (-0.5) ) < 0.001)
            {
                // The nested set is disposed on this branch too, before the early return, so both
                // exits release it.
                watermarkCheck.IsChecked = true;
                pBrightnessContrastSet.Dispose();
                pBrightnessContrastSet = null;
                pImageEffectSet = null;
                return;
            }

            // Any other pair unchecks the box, for example brightness 0.7 with contrast 0, or
            // brightness 0.5 with contrast -0.5.
            watermarkCheck.IsChecked = false;
            pBrightnessContrastSet.Dispose();
            pBrightnessContrastSet = null;
            pImageEffectSet = null;
        }
        #endregion
    }
}
