using Talretec.Controls;
using HwordAppModule;
using System;

namespace Hword.Actor
{
	public static class ActorUtil
	{
		#region 클래스선언--엑셀에서 그대로 가져옴
		/// <summary>
		/// Constants for text fitting: 0 means no auto-fit, 1 overflow, 2 auto-fit.
		/// </summary>
		public class FitTextType
		{
			public const int FitTextTypeNoAutoFit = 0;
			public const int FitTextTypeOverflow = 1;
			public const int FitTextTypeAutoFit = 2;
		}

		#endregion

		#region Brush Type
		/// <summary>
		/// 도형의 Brush 종류
		/// </summary>
		public static class BRUSH_TYPE
		{
			public const int Empty = 0;
			public const int Solid = 1;
			public const int Gradient = 2;
			public const int Image = 3;
			public const int Hatch = 4;
			public const int Group = 5;
			public const int Background = 6;
		}
		#endregion

		#region GRADIENT_STYLE
		/// <summary>
		/// 그라데이션 스타일
		/// </summary>
		public static class GRADIENT_STYLE
		{
			public const int Linear = 0;
			public const int Radial = 1;
			public const int Rectangular = 2;
		}
		#endregion

		#region GradientTarget
		/// <summary>
		/// 그라데이션 적용 대상
		/// </summary>
		public static class GradientTarget
		{
			public const int ShapeSurface = 0;
			public const int ShapeLine = 1;
			public const int SlideBackground = 2;
		}
		#endregion

		#region HAlign
		/// <summary>
		/// 수평 정렬
		/// </summary>
		public static class HAlign
		{
			public const int AlignmentLeft = 0;
			public const int AlignmentCenter = 1;
			public const int AlignmentRight = 2;
			public const int AlignmentBoth = 3;
			public const int AlignmentDistribution = 4;
		}
		#endregion

		#region PEN_TYPE
		/// <summary>
		/// 도형의 펜 종류
		/// </summary>
		public static class PEN_TYPE
		{
			public const int Empty = 0;
			public const int Solid = 1;
			public const int Gradient = 2;
		}
		#endregion

		#region VAlign
		/// <summary>
		/// 수직 정렬
		/// </summary>
		public static class VAlign
		{
			public const int AlignmentTop = 0;
			public const int AlignmentMid = 1;
			public const int AlignmentBottom = 2;
		}
		#endregion

		#region 단위 변경

		/// <summary>
		/// Logical units per inch. With the 2.5396825 cm factor, 914400 units give about 2.54 cm.
		/// </summary>
		static double m_dUserDPI = 914400.0;


		/// <summary>
		/// 논리단위 -> Centimeters
		/// </summary>
		/// <param name="logical"></param>
		/// <returns></returns>
		public static double LogicalToCm(double logical)
		{
			// Example: 360000 logical times 2.5396825 divided by 914400 gives about 1.0 cm.
			return logical * 2.5396825 / m_dUserDPI;
		}
		/// <summary>
		///Centimeters -> 논리단위
		/// </summary>
		/// <param name="cm"></param>
		/// <returns></returns>
		public static double CmToLogical(double cm)
		{
			return cm * m_dUserDPI / 2.5396825;
		}

		/// <summary>
		///논리단위 -> Millimeters
		/// </summary>
		/// <param name="logical"></param>
		/// <returns></returns>
		public static double LogicalToMm(double logical)
		{
			// Same scale as LogicalToCm but in millimetres: 360000 logical gives about 10.0 mm.
			return logical * 25.396825 / m_dUserDPI;
		}
		/// <summary>
		///Millimeters -> 논리단위
		/// </summary>
		/// <param name="mm"></param>
		/// <returns></returns>
		public static double MmToLogical(double mm)
		{
			return mm * m_dUserDPI / 25.396825;
		}


		#endregion
	}
}
