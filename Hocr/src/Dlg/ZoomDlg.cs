/*
 * Modal zoom dialog with a radio group of six fixed percents plus a user-defined choice, and a
 * spin box for the percent. On open it rounds the view's ScaleX, selects the matching radio entry
 * and fills the spin box. Picking a preset writes its percent into the spin box, and the box is
 * editable only for the user-defined choice. On OK the chosen percent is stored in Factor for the
 * caller to read.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;

namespace Hocr.Dlg;

internal sealed class ZoomDlg : Dialog
{
	private const double ZoomLevel1 = 33;
	private const double ZoomLevel2 = 50;
	private const double ZoomLevel3 = 75;
	private const double ZoomLevel4 = 100;
	private const double ZoomLevel5 = 200;
	private const double ZoomLevel6 = 300;
	private const double ZoomIncrease = 1;

	/// <summary>
	/// The values are used as radio indexes, so this order must match the order of the radio
	/// entries: Zoom33 is 0 and UserDefine is 6.
	/// </summary>
	public enum ZoomType
	{
		Zoom33,
		Zoom50,
		Zoom75,
		Zoom100,
		Zoom200,
		Zoom300,
		UserDefine
	};

	private bool disposed;

	private ITalretecSelectEditable FactorRadio { get; set; } = null;
	private ITalretecNumberEditable PercentEdit { get; set; } = null;

	public double Factor { get; private set; }

	public ZoomDlg(Engine engine) :
		base(engine, "hocr_zoom_dlg.xml")
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposed)
			return;

		if (disposing)
		{
			UnregisterEvent();
		}

		base.Dispose(disposing);
		disposed = true;
	}

	private void UnregisterEvent()
	{
		if (FactorRadio != null)
			FactorRadio.Commanding -= new EventHandler(FactorRadio_Commanding);
	}

	protected override void OnInitDialog()
	{
		base.OnInitDialog();

		// Percent
		Spin percent = Find("IDC_Percent", true) as Spin;
		if (percent == null)
			return;

		PercentEdit = percent;

		if (PercentEdit == null)
			return;

		// User-defined percents run from 10 to 300 in steps of 1.
		percent.Min = 10;
		percent.Max = ZoomLevel6;
		percent.Increase = ZoomIncrease;

		// Radio
		Radio factorRadio = Find("IDC_Zoom", true) as Radio;
		if (factorRadio == null)
			return;

		FactorRadio = factorRadio;

		if (FactorRadio == null)
			return;
		FactorRadio.Commanding += new EventHandler(FactorRadio_Commanding);

		// Rounding lets a scale such as 49.6 match the 50 entry; a scale like 120 selects
		// UserDefine.
		double scale = Math.Round(Hocr.View.HocrViewManager.Instance.ScaleX);
		PercentEdit.Value = scale;
		int factorRadioSelectIndex = -1;
		if (scale == ZoomLevel1)
			factorRadioSelectIndex = (int)ZoomType.Zoom33;
		else if (scale == ZoomLevel2)
			factorRadioSelectIndex = (int)ZoomType.Zoom50;
		else if (scale == ZoomLevel3)
			factorRadioSelectIndex = (int)ZoomType.Zoom75;
		else if (scale == ZoomLevel4)
			factorRadioSelectIndex = (int)ZoomType.Zoom100;
		else if (scale == ZoomLevel5)
			factorRadioSelectIndex = (int)ZoomType.Zoom200;
		else if (scale == ZoomLevel6)
			factorRadioSelectIndex = (int)ZoomType.Zoom300;
		else
			factorRadioSelectIndex = (int)ZoomType.UserDefine;
		FactorRadio.SelectedIndex = factorRadioSelectIndex;

		UpdatePercentEditState();
	}

	protected override void OnOK()
	{
		// A selected index outside 0 to 6, such as -1 for no selection, returns before base.OnOK,
		// so base.OnOK is not called and Factor is not set.
		if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom33)
			Factor = ZoomLevel1;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom50)
			Factor = ZoomLevel2;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom75)
			Factor = ZoomLevel3;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom100)
			Factor = ZoomLevel4;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom200)
			Factor = ZoomLevel5;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom300)
			Factor = ZoomLevel6;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.UserDefine)
			Factor = PercentEdit.Value;
		else
			return;

		base.OnOK();
	}

	private void FactorRadio_Commanding(object sender, EventArgs e)
	{
		// A preset overwrites the spin box value and UserDefine keeps the current value; any other
		// index returns without updating the spin box state.
		if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom33)
			PercentEdit.Value = ZoomLevel1;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom50)
			PercentEdit.Value = ZoomLevel2;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom75)
			PercentEdit.Value = ZoomLevel3;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom100)
			PercentEdit.Value = ZoomLevel4;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom200)
			PercentEdit.Value = ZoomLevel5;
		else if (FactorRadio.SelectedIndex == (int)ZoomType.Zoom300)
			PercentEdit.Value = ZoomLevel6;
		else if (FactorRadio.SelectedIndex != (int)ZoomType.UserDefine)
			return;

		UpdatePercentEditState();
	}

	private void UpdatePercentEditState()
	{
		PercentEdit.IsEnabled = FactorRadio.SelectedIndex == (int)ZoomType.UserDefine ? true : false;
	}
}
