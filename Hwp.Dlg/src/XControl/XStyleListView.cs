/*
 * A ListView built in two steps through Create and carrying a settable XControlDialogImpl
 * reference; the private constructor makes Create, which runs Init, the only way to obtain one.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using System.Collections.Generic;
using System.Data;
using Talretec.Controls.Widgets;
using XControl;

namespace Hwp.XControl
{
	public sealed class XStyleListView : Talretec.Controls.Widgets.ListView
	{
		#region 생성 및 소멸
		private XStyleListView(Talretec.Controls.Engine engine, List<ListViewHeaderData> header, DataTable data)
			: base(engine, header, data)
		{
		}

		public static XStyleListView Create(Talretec.Controls.Engine engine, List<ListViewHeaderData> header, DataTable data)
		{
			var l = new XStyleListView(engine, header, data);
			l.Init();
			return l;
		}

		protected override void Init()
		{
			base.Init();
		}
		#endregion

		/// <summary>
		/// Not set by the constructor or Create; stays null until assigned.
		/// </summary>
		public global::XControl.XControlDialogImpl XControlImpl { get; set; }
	}
}
