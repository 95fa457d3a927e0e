/*
 * Defines slide-show tool actors as small subclasses that each supply one value to a shared base.
 * Cursor and ink actors return an ASCursorType member to CursorBaseActor. Stamp actors return an
 * ASStampType member, which ShowStampBaseActor writes into the set while switching pen and eraser
 * off. Pen width comes from a fixed point-size table converted to logical units. The empty classes
 * rely entirely on HslActor.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;

using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
    #region 일반외형선택

    /// <summary>
    /// Each cursor actor differs only in the ASCursorType value it returns; how that value is used
    /// lives in CursorBaseActor.
    /// </summary>
    class CursorAimingPointActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_AimingPoint;
        }
    }

    class CursorTripleChevronsArrowActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_TripleChevronsArrow;
        }
    }

    class CursorRedArrowActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_RedArrow;
        }
    }

    class CursorBatonActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_Baton;
        }
    }

    class CursorLaserRedActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_LaserPointerRed;
        }
    }

    class CursorLaserBlueActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_LaserPointerBlue;
        }
    }

    class CursorLaserGreenActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_LaserPointerGreen;
        }
    }

    class CursorLaserYellowActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_LaserPointerYellow;
        }
    }

    /// <summary>
    /// This and the other empty actors override nothing, so they behave exactly as HslActor.
    /// </summary>
    class PenPointerActor : HslActor
    {

    }

    class PointerSpotlightActor : HslActor
    {

    }

    class SpotlightZoomInActor : HslActor
    {

    }

    class AutoArrowModeActor : HslActor
    {

    }

    class ShowArrowModeActor : HslActor
    {

    }

    class HideArrowModeActor : HslActor
    {

    }

    #endregion

    //도장 Actor들
    #region 도장 도구
    /// <summary>
    /// '표시 도구>도장'에서 '도장1'(아래도장) 실행
    /// </summary>
    class ShowStamp1Actor : HslActor
    {

    }

    /// <summary>
    /// '표시 도구>도장'에서 '도장2'(빨간색) 실행
    /// </summary>
    class ShowStamp2Actor : HslActor
    {

    }

    /// <summary>
    /// Base for stamp selection: a subclass picks the stamp type, and OnExecute writes it alongside
    /// the off state for pen and eraser.
    /// </summary>
    abstract class ShowStampBaseActor : HslActor
    {

        /// <summary>
        /// Returns an ASStampType member cast to int, stored as a signed value of type 4 under
        /// ASP_StampTool.
        /// </summary>
        protected abstract int GetStampType();

        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            // '표시 도구>도장'에서 도장을 누르면 펜과 지우개는 꺼지고 도장은 켜져있는 상태여야함.
            set.SetInt((int)TalretecDef.ASParameterID.ASP_PenTool, 4 /*OFD_SIGNED*/, (int)TalretecDef.ASToolType.AST_Off);
            set.SetInt((int)TalretecDef.ASParameterID.ASP_EraserTool, 4 /*OFD_SIGNED*/, (int)TalretecDef.ASToolType.AST_Off);
            set.SetInt((int)TalretecDef.ASParameterID.ASP_StampTool, 4 /*OFD_SIGNED*/, GetStampType());
            // All three entries must be in the set before it is passed to base.OnExecute, which
            // receives the filled set.
            return base.OnExecute(set);
        }
    }

    /// <summary>
    /// '타원'도장을 선택하셨습니다.
    /// </summary>
    class ShowStampYesActor : ShowStampBaseActor
    {
        /// <summary>
        /// The enum value is what reaches the set, not the class name. Yes maps to AST_Active, No
        /// to AST_Passive, Up to AST_Opposite, Down to AST_GonnaDo, and Good to AST_Completed.
        /// </summary>
        protected override int GetStampType()
        {
            return (int)TalretecDef.ASStampType.AST_Active;
        }
    }

    /// <summary>
    /// '빨간색 X'도장을 선택하셨습니다.
    /// </summary>
    class ShowStampNoActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)TalretecDef.ASStampType.AST_Passive;
        }
    }

    /// <summary>
    /// '위쪽 화살표'도장을 선택하셨습니다.
    /// </summary>
    class ShowStampUpActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)TalretecDef.ASStampType.AST_Opposite;
        }
    }
    /// <summary>
    /// '아래쪽 화살표'도장을 선택하셨습니다.
    /// </summary>
    class ShowStampDownActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)TalretecDef.ASStampType.AST_GonnaDo;
        }
    }
    /// <summary>
    /// '?'도장을 선택하셨습니다.
    /// </summary>
    class ShowStampGoodActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)TalretecDef.ASStampType.AST_Completed;
        }
    }

    /// <summary>
    /// 도장 전체지우기 실행
    /// </summary>
    class EraseStampActor : HslActor
    {

    }
    #endregion


    #region 잉크 도구
    /// <summary>
    /// '표시 도구>펜&형광펜'에서 '펜' 실행
    /// </summary>
    class InkPenActor : CursorBaseActor
    {
        /// <summary>
        /// Ink tools are chosen through CursorBaseActor in the same way as cursors, here with
        /// ASCT_Ink_Pen.
        /// </summary>
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_Ink_Pen;
        }
    }

    /// <summary>
    /// '표시 도구>펜&형광펜'에서 '서명 펜' 실행
    /// </summary>
    class InkSignPenActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_Ink_SignPen;
        }
    }

    /// <summary>
    /// '표시 도구>펜&형광펜'에서 '서명 형광펜' 실행
    /// </summary>
    class InkMarkerSignPenActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_Ink_MarkerSignPen;
        }
    }

    /// <summary>
    /// '표시 도구>펜&형광펜'에서 '형광펜' 실행
    /// </summary>
    class InkMarkerPenActor : CursorBaseActor
    {
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_Ink_MarkerPen;
        }
    }

    /// <summary>
    /// '표시 도구>펜&형광펜'에서 '잉크지우기' 실행
    /// </summary>
    class InkEraseActor : HslActor
    {

    }

    /// <summary>
    /// '표시 도구>지우개'에서 '부분지우기' 실행
    /// </summary>
    class InkEraserActor : CursorBaseActor
    {
        /// <summary>
        /// Partial erasing is a cursor type, while InkEraseActor adds no override at all.
        /// </summary>
        protected override int GetCursorType()
        {
            return (int)TalretecDef.ASCursorType.ASCT_Ink_Eraser;
        }
    }

    /// <summary>
    /// 펜/서명펜/형광펜/서명형광펜 색상을 본다.
    /// </summary>
    class InkColorActor : HslColorPickerActor
    {
        /// <summary>
        /// Passes HSL_PROPERTY_NONE to the color-picker base and does no other setup.
        /// </summary>
        public InkColorActor()
            : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {

        }

        /// <summary>
        /// Only forwards to the base, so the behavior equals HslColorPickerActor's.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRun(args);
        }
    }

    /// <summary>
    /// 펜 폭을 조정한다.
    /// </summary>
    class ShowPenWidthStyleListActor : HslSelectEditableActor
    {
        /// <summary>
        /// Builds a set holding the pen width for the chosen list item, or returns null for an
        /// index outside the table.
        /// </summary>
        protected override BriraTor.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Ten widths in points indexed by item position: item 0 is 0.25 pt, item 4 is 1.5 pt,
            // and item 9 is 24 pt.
            float[] widthList = new float[] { 0.25f, 0.5f, 0.75f, 1.0f, 1.5f, 2.25f, 3f, 4.5f, 6f, 24f };

            // An index below 0 or above 9 yields null.
            if (itemIndex < 0 || itemIndex >= widthList.Length)
                return null;

            BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(this.SetId);
            // 914400 is the EMU count per inch, and the variable is named for EMUs. At 72 pt per
            // inch, item 3 (1.0 pt) corresponds to 12700 EMUs and item 0 (0.25 pt) to 3175.
            float emu_width = UnitConverter.PtToLogical(widthList[itemIndex], 914400);
            // Stored as a float (PIT_F) under OFFICE_CHANGE_PEN_WIDTH in a new set with this
            // actor's SetId.
            set.SetFloat((int)BriraTor.TalretecParameterID.OFFICE_CHANGE_PEN_WIDTH, BriraTor.Def.PIT_F, emu_width);

            return set;
        }
    }
    #endregion

    #region 일반기타
    /// <summary>
    /// Empty, so it relies entirely on HslActor.
    /// </summary>
    class ShowArrowShowHideActor : HslActor
    {

    }
    #endregion
}
