using System;
using System.Collections.Generic;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	/// <summary>
	/// Hwp 엔진 유틸리티 Class.
	/// </summary>
    public class HwpEngineUtil : IDisposable
    {
		public HwpEngineUtil()
		{
		}
		/// <summary>
		/// One point equals 100 engine units, so 12 pt gives 1200. Inputs above about 21.4 million
		/// overflow int.
		/// </summary>
		public static int ConvertPointToHwpUnit(int n)
		{
			return (n * 100);
		}

		/// <summary>
		/// Divides by 100 through TalretecIntMulDiv, so 1250 units becomes about 12 pt.
		/// </summary>
		public static int ConvertHwpUnitToPoint(int n)
		{
			return HwpEngine.TalretecIntMulDiv( n, 1, 100);
		}

		/// <summary>
		/// Uses 283.465 engine units per millimetre, so 10 mm gives about 2834 units.
		/// </summary>
		public static int ConvertMiliToHwpUnit(int n)
		{
			return HwpEngine.TalretecIntMulDiv( n, 283465, 1000);
		}

		/// <summary>
		/// Inverse of ConvertMiliToHwpUnit, so 2834 units gives about 10 mm.
		/// </summary>
		public static int ConvertHwpUnitToMili(int n)
		{
			return HwpEngine.TalretecIntMulDiv( n, 1000, 283465);
		}

		public static List<HyperlinkObjectParent> GetHyperlinkDocumentTree(HwpMarker marker, string path)
		{
			HwpHyperlinkUtil util = new HwpHyperlinkUtil();
			return util.BuildHwpObjectTree(marker, path);
		}
		
		/// <summary>
		/// Creates a new helper on every call and returns its int result unchanged.
		/// </summary>
		public static int IsValidHyperlinkPath(HwpMarker marker, string szLinkTarget)
		{
			HwpHyperlinkUtil util = new HwpHyperlinkUtil();
			return util.IsValidHyperlinkPath(marker, szLinkTarget);
		}

        ~HwpEngineUtil()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
