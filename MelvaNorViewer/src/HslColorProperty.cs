using System;
using BriraTor;

namespace Hsl
{
	/// <summary>
	/// 배경에 대한 컬러를 저장하는 클래스
	/// </summary>
	internal class HslColorProperty : IDisposable
	{
		/// <summary>
		/// 배경색 상태 - 음영 정보가 있음
		/// </summary>
		public const int TALRETEC_COLOR_STATES_EXISTCOLOR = 0;
		/// <summary>
		/// 배경색 상태 - 음영에 대한 상관하지 않음(변경안함)
		/// </summary>
		public const int TALRETEC_COLOR_STATES_DONTCARE = 1;
		/// <summary>
		/// 배경색 상태 - 음영이 없음(투명하여 어떤색이 적용될지 모름)
		/// </summary>
		public const int TALRETEC_COLOR_STATES_NONECOLOR = 2;
		/// <summary>
		/// 배경색 상태 - 자동 색상
		/// </summary>
		public const int TALRETEC_COLOR_STATES_AUTO = 3;

		/// <summary>
		/// Owned by this object and disposed with it; callers must not dispose it too.
		/// </summary>
		public TalretecParameterSet ColorSet
		{
			get;
			set;
		}

		/// <summary>
		/// One of the TALRETEC_COLOR_STATES_* values, starting as EXISTCOLOR.
		/// </summary>
		public int State
		{
			get;
			set;
		}

		public HslColorProperty(TalretecParameterSet colorSet)
		{
			ColorSet = colorSet;

			State = TALRETEC_COLOR_STATES_EXISTCOLOR;
		}

		#region IDisposable Members

		private bool disposed = false;

		public virtual void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Repeat calls are harmless because disposed is checked, and ColorSet is set to null after
		/// disposal.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if (ColorSet != null)
					{
						ColorSet.Dispose();
						ColorSet = null;
					}
				}
			}

			disposed = true;
		}

		#endregion
	}
}
