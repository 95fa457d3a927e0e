/*
 * Provides parameter sets and selections for the text fill and text outline formatting controls.
 * Each GetParameterSet or GetPenSet override takes the current frame's UIHelper and returns one of
 * two things: a pen-side or fill-side text brush set from GetTextBrushSet, or a TextFill or
 * TextOutline parameter set. Some overrides first require a particular item, 40963 for the outline
 * solid brush and 40964 for the gradient ones. When that item is absent they dispose the set
 * before returning null. Many classes are empty and rely wholly on their base updaters.
 */
using Talretec.Controls.Views;
using Talretec.Office.UI;
using HclAppModule;
using Hcl.Updater;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using BriraTor;
using HclEngineWrapper;
using Talretec.Office.Util;

namespace Hcl.Updater.Shape
{    
    #region Text Fill

    class TextFillTextureListUpdater : FillTextureListUpdater
    {
    }

    class TextOutlineSolidBrushUpdater : OutlineSolidBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            // Uses the pen side of the text brush set and keeps it only when it holds item 40963.
            TalretecParameterSet set = helper.GetTextBrushSet(isPen:true);
            if (set == null)
                return null;

            // The set is disposed here because the caller receives null and never gets a reference
            // it could release.
            if(set.ItemExist(40963) == false)
            {
                set.Dispose();
                set = null;
                return null;
            }
            return set;
        }
    }

    class TextFillSolidBrushUpdater : SolidBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            // The fill-side text brush set is returned as fetched, with no item check, unlike the
            // pen-side solid lookup above.
            return helper.GetTextBrushSet(isPen: false);
        }
    }

    class TextFillGradientBrushUpdater : GradientBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.TextFill);
            if (set == null)
                return null;

            // A TextFill set without item 40964 is disposed and replaced by null, so the gradient
            // updater only sees sets that hold that item. The angle updater below applies the same
            // rule.
            if (set.ItemExist(40964) == false)
            {
                set.Dispose();
                set = null;
                return null;
            }
            return set;
        }
    }

    class TextFillGradientBrushAngleUpdater : GradientBrushAngleUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.TextFill);
            if (set == null)
                return null;

            if (set.ItemExist(40964) == false)
            {
                set.Dispose();
                set = null;
                return null;
            }            
            return set;
        }
    }

    class TextFillHatchBrushUpdater : HatchBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            // The hatch updater takes the TextFill set with no item check here.
            return helper.GetParameterSet(ParameterType.TextFill);
        }
    }

    /// <summary>
    /// Like the three updaters after it, this class has no body and behaves exactly as its base.
    /// </summary>
    class TextHatchForegroundColorListUpdater : HclColorPickerUpdater
    {
    }

    class TextHatchForegroundAlphaUpdater : HclUpdater
    {
    }

    class TextHatchBackgroundColorListUpdater : HclUpdater
    {        
    }

    class TextHatchBackgroundAlphaUpdater : HclUpdater
    {        
    }

    class TextFillImageBrushUpdater : ImageBrushUpdater
    {
        public TextFillImageBrushUpdater():base()
        {
            // Set after the base constructor has run, so it replaces whatever value that
            // constructor leaves. GetParameterSet then returns the TextFill set unchecked.
            isTextTab = true;
        }

        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            return helper.GetParameterSet(ParameterType.TextFill);
        }
    }

    class TextFillHatchListUpdater : FillHatchListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            // The list id is not used; the index comes from GetTextHatchBrushIndex, or is -1
            // without a frame or UIHelper.
            return helper.GetTextHatchBrushIndex();
        }
    }
    #endregion
    
    #region Text Outline

    class TextOutlineGradientBrushUpdater : OutlineGradientBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetTextBrushSet(isPen: true);
            if (set == null)
                return null;

            // Both outline gradient lookups keep the pen-side text brush set only when it holds
            // item 40964. Otherwise they dispose it, since the caller only gets null.
            if (set.ItemExist(40964) == false)
            {
                set.Dispose();
                set = null;
                return null;
            }
            return set;
        }
    }

    class TextOutlineGradientBrushAngleUpdater : OutlineGradientBrushAngleUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetTextBrushSet(isPen: true);
            if (set == null)
                return null;

            if (set.ItemExist(40964) == false)
            {
                set.Dispose();
                set = null;
                return null;
            }
            return set;
        }
    }

    class TextOutlineStyleUpdater : LineStyleUpdater
    {
        public TextOutlineStyleUpdater():base()
        {
            // Sets isTextTab after the base constructor, as TextFillImageBrushUpdater does.
            isTextTab = true;

        }
        protected override TalretecParameterSet GetPenSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            // The pen set is the TextOutline parameter set itself, returned without any item
            // check.
            return helper.GetParameterSet(ParameterType.TextOutline);
        }
    }

    #endregion

    #region 비채우기

    class TextFillEmptyUpdater : HclCheckableUpdater
    {
    }

    class TextOutlineEmptyUpdater : HclCheckableUpdater
    {
    }
    #endregion

    #region 글로우
    class TextGlowColorListUpdater : HclColorPickerUpdater
    {
        /// <summary>
        /// Hands ParameterType.TextGlow to the color picker base; the shadow picker below does the
        /// same with ParameterType.TextShadow.
        /// </summary>
        public TextGlowColorListUpdater():base(ParameterType.TextGlow)
        {
        }
    }

    #endregion

    #region 그림자
    class TextShadowColorListUpdater : HclColorPickerUpdater
    {
        public TextShadowColorListUpdater():base(ParameterType.TextShadow)
        {
            
        }
    }
    #endregion

    #region 그라데이션 효과
    class TextGradientPresetListUpdater : HclUpdater
    {        
    }
    
    class TextOutlineGradientPresetListUpdater : HclUpdater
    {
    }
    #endregion

    #region 텍스트 효과
    class TextTransformNoneUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Reports -1 for every id and does not consult the document.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }

    /// <summary>
    /// Returns the same fixed -1 as TextTransformNoneUpdater.
    /// </summary>
    class TextTransformListUpdater : HclSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
    #endregion


}
