namespace Hsl.Define
{
	/// <summary>
	/// The slide-show pointer, ink and stamp tools the show actors put into an action's set.
	/// </summary>
	public static class TalretecDef
	{
		/// <summary>
		/// Numbered as HslDef.HslSlideShowCursorType, which the engine reports back and the
		/// cursor updaters compare with.
		/// </summary>
		public enum ASCursorType
		{
			ASCT_AimingPoint = (int)HslDef.HslSlideShowCursorType.CursorAimingPoint,
			ASCT_TripleChevronsArrow = (int)HslDef.HslSlideShowCursorType.CursorTripleChevronsArrow,
			ASCT_RedArrow = (int)HslDef.HslSlideShowCursorType.CursorRedArrow,
			ASCT_Baton = (int)HslDef.HslSlideShowCursorType.CursorBaton,
			ASCT_LaserPointerRed = (int)HslDef.HslSlideShowCursorType.CursorLaserRed,
			ASCT_LaserPointerBlue = (int)HslDef.HslSlideShowCursorType.CursorLaserBlue,
			ASCT_LaserPointerGreen = (int)HslDef.HslSlideShowCursorType.CursorLaserGreen,
			ASCT_LaserPointerYellow = (int)HslDef.HslSlideShowCursorType.CursorLaserYellow,
			ASCT_Ink_Pen = (int)HslDef.HslSlideShowCursorType.CursorPen,
			ASCT_Ink_SignPen = (int)HslDef.HslSlideShowCursorType.CursorSignPen,
			ASCT_Ink_MarkerSignPen = (int)HslDef.HslSlideShowCursorType.CursorMarkerSignPen,
			ASCT_Ink_MarkerPen = (int)HslDef.HslSlideShowCursorType.CursorMarkerPen,
			ASCT_Ink_Eraser = (int)HslDef.HslSlideShowCursorType.CursorEraser,
		}

		/// <summary>
		/// Item ids of the show tool set.
		/// </summary>
		public enum ASParameterID
		{
			ASP_CursorType = 1,
			ASP_PenTool = 2,
			ASP_EraserTool = 3,
			ASP_StampTool = 4,
		}

		public enum ASToolType
		{
			AST_Off = 0,
		}

		/// <summary>
		/// Numbered as HslDef.HslSlideShowStampType.
		/// </summary>
		public enum ASStampType
		{
			AST_Active = (int)HslDef.HslSlideShowStampType.eShowStampYes,
			AST_Passive = (int)HslDef.HslSlideShowStampType.eShowStampNo,
			AST_Opposite = (int)HslDef.HslSlideShowStampType.eShowStampUp,
			AST_GonnaDo = (int)HslDef.HslSlideShowStampType.eShowStampDown,
			AST_Completed = (int)HslDef.HslSlideShowStampType.eShowStampGood,
		}
	}
}
