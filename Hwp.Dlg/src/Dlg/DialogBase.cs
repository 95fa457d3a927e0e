/*
 * Declares three delegate signatures for control callbacks: a tag-based UI update, a named control
 * event, and an event carrying an integer parameter.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

using AlbeNia;

namespace Hwp.Dlg
{
	#region delegates

	public delegate void ControlUpdateUI(string tag);
	public delegate void ControlEventHandler( string id, string eventName);
	public delegate void ControlEventHandlerWithParam(string id, string eventName, int param);

	#endregion
}
